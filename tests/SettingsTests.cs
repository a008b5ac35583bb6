using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void Sound_and_haptic_toggles_persist_and_silence_their_device()
    {
        string prefs = Launch.TempPrefs();
        var game = Launch.Start(prefs);
        game.Click("settings");
        game.Host.Wait(1f);
        game.Click("sound");
        game.Output.Clear();
        game.Click("sound");
        Assert.Equal("[sound] Button 0.7", Assert.Single(game.Output, l => l.StartsWith("[sound]")));
        game.Click("sound");
        game.Click("haptic");
        game.Click("close-settings");
        game.Host.Quit();

        game = Launch.Start(prefs);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("HapticOn"));
        SaveManager.SetMoney(1000);
        game.Click("speed");
        game.Host.Hold(1f);
        Assert.Equal(1, SaveManager.GetSpeedUpdate());
        Assert.True(MainObject.Single.isStart);
        Assert.DoesNotContain(game.Output, l => l.StartsWith("[sound]") || l.StartsWith("[haptic]"));
    }

    [Fact]
    public void The_links_open_their_pages_and_restore_buys_nothing()
    {
        var game = Launch.Start();
        game.Click("settings");
        game.Host.Wait(1f);
        game.Click("privacy");
        game.Click("mail");
        game.Click("restore");

        Assert.Contains(game.Output, l => l.StartsWith("[url] https://privacy.example/"));
        string playerId = KWCore.Umbrella.Instance.Server.GetPlayerID();
        Assert.Contains("[url] mailto:support@publisher.example?subject=Feedback%20on%20Rocket%20Sky!&body=Player%20id%3A%20" + playerId, game.Output);
        Assert.Equal(0, PlayerPrefs.GetInt("AdsRemove"));
    }
}
