// Stand-in for the haptics plug-in (TapticPlugin.TapticManager): there is no device to vibrate, so
// each feedback prints "[haptic] KIND".
using UnityEngine;

namespace TapticPlugin
{
    public static class TapticManager
    {
        public static void Notification(NotificationFeedback feedback) => Engine.Output("[haptic] Notification " + feedback);
        public static void Impact(ImpactFeedback feedback) => Engine.Output("[haptic] Impact " + feedback);
        public static void Selection() => Engine.Output("[haptic] Selection");
    }
}
