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
