using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using KWGameSettings.AppMetrica;

/// <summary>
/// Sends the game's events, with their data, which may be null, to the analytics SDK.
/// </summary>
public static class AnalyticEventsController
{
    public static void SendEvent(string name, ListDictionary data)
    {
        var info = new Dictionary<string, object>();
        if (data != null)
        {
            foreach (DictionaryEntry entry in data)
            {
                info.Add(entry.Key.ToString(), entry.Value);
            }
        }
        AppMetrica.Instance.ReportEvent(name, info);
    }
}
