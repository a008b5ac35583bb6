// The haptics plug-in's feedback kinds, moved unchanged from src/TapticPlugin/ so that the TapticManager stand-in can use them.
namespace TapticPlugin {
    using UnityEngine;

    /// <summary>
    /// Three strengths each for notification and impact haptics.
    /// </summary>
    public enum NotificationFeedback
    {
        Success,
        Warning,
        Error
    }

    public enum ImpactFeedback 
    {
        Light,
        Medium, 
        Heavy
    }
}
