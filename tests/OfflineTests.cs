using System;
using UnityEngine;
using Xunit;

public class OfflineTests
{
    /// <summary>A new start of the saved game, gone away the given minutes ago.</summary>
    private static Launch StartAfter(double minutes)
    {
        string prefs = Launch.TempPrefs();
        Launch.Start(prefs);
        SaveManager.SetOfflineUpdate(2);
        SaveManager.SetMoney(100);
        PlayerPrefs.SetString("OfflineTime", DateTime.UtcNow.AddMinutes(-minutes).ToBinary().ToString());
        PlayerPrefs.Save();
        var game = Launch.Start(prefs);
        game.Host.Wait(1f);
        return game;
    }

    [Fact]
    public void An_absence_is_paid_at_start_once_and_collected()
    {
        var game = StartAfter(10.5);
        long income = (long)(UpgradeManager.Single.GetMining() * 10);
        Assert.Equal("$ " + income.GetThiusendString(false), game.Shown("OfflinePayout"));
        game.Host.Tap();
        Assert.True(MainObject.Single.inMenu);

        game.Click("offline-collect");
        game.Host.Wait(1f);
        Assert.Equal(100 + income, SaveManager.GetMoney());
        Assert.Equal((100 + income).GetThiusendString(), game.Shown("Money"));
        Assert.Contains("[sound] GetPrise 1", game.Output);
        Assert.Null(game.Shown("OfflinePayout"));

        game.Reload();
        game.Host.Pause(true);
        game.Host.Pause(false);
        game.Host.Wait(1f);
        Assert.Null(game.Shown("OfflinePayout"));
        Assert.Equal(100 + income, SaveManager.GetMoney());
    }

    [Fact]
    public void Double_pays_twice_after_the_video_for_no_more_than_a_day()
    {
        var game = StartAfter(3 * 24 * 60);
        long income = (long)(UpgradeManager.Single.GetMining() * 24 * 60);
        Assert.Equal("$ " + income.GetThiusendString(false), game.Shown("OfflinePayout"));

        game.Click("offline-double");
        Assert.Contains("[ads] rewarded video double_while_away", game.Output);
        game.Host.Wait(1f);
        Assert.Equal(100 + 2 * income, SaveManager.GetMoney());
    }
}
