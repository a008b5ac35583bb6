using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using KWAds.Ads;
using KWGameSettings.AppMetrica;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the game as a new process on the device: the game's static state from scratch, the
/// host's MainScene loaded, and what the devices print collected in Output.
/// </summary>
public sealed class Launch
{
    public readonly Host Host;
    public readonly List<string> Output = new List<string>();

    /// <summary>The game's static fields as a new process has them.</summary>
    private static readonly List<(FieldInfo field, object value)> FirstValues = typeof(MainObject).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    private Launch(string prefsPath)
    {
        Engine.Reset();
        foreach (var (field, value) in FirstValues) field.SetValue(null, value);
        AppMetrica.Instance.Events.Clear();
        AdsManager.NextResult = AdsManager.VideoResult.Ok;
        Engine.Output = Output.Add;
        Host = new Host(prefsPath);
        Host.Wait(0.1f);
    }

    /// <summary>A new start; with no file, PlayerPrefs start empty and stay in memory.</summary>
    public static Launch Start(string prefsPath = null) => new Launch(prefsPath);

    public static string TempPrefs() => Path.Combine(Path.GetTempPath(), "rocket-tests-" + Guid.NewGuid().ToString("N"), "prefs.txt");

    /// <summary>MainScene loads again, as after a flight's collect.</summary>
    public void Reload()
    {
        SceneManager.LoadScene("MainScene");
        Host.Wait(1f);
    }

    /// <summary>The text that the screen shows for an object, or null.</summary>
    public string Shown(string name) =>
        Host.Show().Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();

    public void Click(string button) => Assert.Null(Host.Click(button));

    /// <summary>Launches with a short burst of throttle and waits for the results window.</summary>
    public void Fly(float hold = 2f)
    {
        Host.Hold(hold);
        for (int i = 0; i < 60 && !FinalWindow.Single.gameObject.activeSelf; i++) Host.Wait(1f);
        Host.Wait(1f);
        Assert.True(FinalWindow.Single.gameObject.activeSelf);
    }

    /// <summary>The payout of the flight just ended, by the results window's formula.</summary>
    public static long Payout(float earningsAtBoom = 1f)
    {
        var main = MainObject.Single;
        long num = (long)((main.CurrentHeight + SaveManager.GetOldHeight()) * Constant.ScoreX * WipeController.GetBonusEarning);
        if (main.Boom) num = (long)(num * earningsAtBoom);
        return (long)(num / 100f * (100f + UpgradeManager.Single.GetEarnings()));
    }

    public List<(string name, Dictionary<string, object> data)> Events(string name) =>
        AppMetrica.Instance.Events.Where(e => e.name == name).ToList();
}
