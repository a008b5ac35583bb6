// Stand-in for the publisher's settings and analytics SDK (KWGameSettings): the remote settings'
// base class, and AppMetrica, which records each event and prints it as a line instead of sending it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace KWGameSettings.GameSettings
{
    public class GameSettings { }
}

namespace KWGameSettings.AppMetrica
{
    public class AppMetrica
    {
        public static AppMetrica Instance { get; } = new AppMetrica();

        /// <summary>Every event reported in this run, in order.</summary>
        public readonly List<(string name, Dictionary<string, object> data)> Events = new List<(string, Dictionary<string, object>)>();

        public void ReportEvent(string message, Dictionary<string, object> parameters)
        {
            Events.Add((message, parameters));
            Engine.Output("[event] " + message + (parameters == null ? "" :
                " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}"));
        }
    }
}
