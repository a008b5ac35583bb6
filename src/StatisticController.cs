/*
 * Reports analytics events to AppMetrica. SendEvent attaches the player's current money under a
 * caller-chosen key, then Send forwards the event.
 */
using System.Collections.Generic;
using KWGameSettings;
using KWGameSettings.AppMetrica;

public static class StatisticController
{
    public static void SendEvent(string name, string[] data)
    {
        var dict = new Dictionary<string, object>();
        // Only data[0] is used, as the key; the value is "Money:" plus the amount. The array needs
        // at least one element.
        dict.Add(data[0], "Money:" + SaveManager.GetMoney().ToString());
        Send(name, dict);
    }

    #region Send

    private static void Send(string nameEvent, Dictionary<string, object> info)
    {
        AppMetrica.Instance.ReportEvent(nameEvent, info);
    }

    #endregion
}
