using TapticPlugin;

/// <summary>
/// Sends the game's haptics to the haptics plug-in while Enable is set.
/// </summary>
public static class HapticController
{
    public static bool Enable;

    public static void UseHaptic(HapticList type)
    {
        if (!Enable)
            return;
        switch (type)
        {
            case HapticList.NotificationSuccess:
                TapticManager.Notification(NotificationFeedback.Success);
                break;
            case HapticList.NotificationWarning:
                TapticManager.Notification(NotificationFeedback.Warning);
                break;
            case HapticList.NotificationError:
                TapticManager.Notification(NotificationFeedback.Error);
                break;
            case HapticList.ImpactLight:
                TapticManager.Impact(ImpactFeedback.Light);
                break;
            case HapticList.ImpactMedium:
                TapticManager.Impact(ImpactFeedback.Medium);
                break;
            case HapticList.ImpactHeavy:
                TapticManager.Impact(ImpactFeedback.Heavy);
                break;
            case HapticList.Selection:
                TapticManager.Selection();
                break;
        }
    }
}
