using System.Reflection;
using UnityEngine;
using Xunit;

public class SkinTests
{
    [Fact]
    public void A_record_unlocks_a_rocket_that_is_then_chosen_and_flown()
    {
        var game = Launch.Start();
        // The new-item indicator is optional: the window opens and takes clicks without it.
        var opener = GameObject.Find("RocketsButton").GetComponent<SkinWindowOpen>();
        typeof(SkinWindowOpen).GetField("NewIndicator", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(opener, null);
        game.Click("rockets");
        game.Host.Wait(1f);
        Assert.Equal("1 040", game.Shown("Rocket 1 unlock height"));
        game.Click("rocket 5");
        Assert.Contains("[sound] Unavail 0.6", game.Output);
        game.Click("close-rockets");
        game.Host.Wait(1f);

        SaveManager.SetSpeedUpdate(6);
        game.Reload();
        game.Fly();
        Assert.True(SaveManager.GetCurrentRecord() * Constant.ScoreX >= 1040);
        game.Click("collect");
        game.Host.Wait(0.1f);
        Assert.Equal("1", game.Shown("NewRocketsCount"));
        game.Host.Wait(1f);
        Assert.Equal("new", game.Shown("Rocket 1 new"));
        Assert.Null(game.Shown("Rocket 1 unlock height"));
        Assert.Equal(0, PlayerPrefs.GetInt("NewSkins-Rocket"));

        game.Click("rocket 1");
        Assert.Equal("Rocket 1", MainObject.Single.Skin.name);
        Assert.Equal("selected", game.Shown("Rocket 1 selected"));
        game.Click("close-rockets");
        game.Host.Wait(1f);
        game.Host.Hold(1f);
        Assert.True(MainObject.Single.Skin.transform.position.y > 5f);
        Assert.True(MainObject.Single.Skin.FireRocket.activeSelf);
    }

    [Fact]
    public void A_reset_through_the_window_opens_the_next_planet_and_raises_the_payout()
    {
        var game = Launch.Start();
        SaveManager.SetCurrentRecord(OutsideParameters.HeightOpenPlanet_2);
        SaveManager.SetSpeedUpdate(10);
        SaveManager.SetMoney(500);
        game.Reload();
        game.Click("planets");
        game.Host.Wait(1f);
        game.Click("planet 2");
        Assert.Contains("[sound] Unavail 0.6", game.Output);
        game.Click("planet 1");
        Assert.NotNull(game.Shown("WipeTitle"));

        game.Click("wipe");
        game.Host.Wait(1f);
        Assert.Equal(1, SaveManager.GetCurrentWipe());
        Assert.Equal(1, PlayerPrefs.GetInt("NumSkinPlanet"));
        Assert.Equal(0f, SaveManager.GetCurrentRecord());
        Assert.Equal(OutsideParameters.HeightOpenPlanet_2, SaveManager.GetOldHeight());
        Assert.Equal(500, SaveManager.GetMoney());
        game.Click("planets");
        game.Host.Wait(1f);
        Assert.Equal("selected", game.Shown("Planet 1 selected"));
        Assert.Null(game.Shown("Planet 1 new"));
        game.Click("close-planets");
        game.Host.Wait(1f);
        UpgradeManager.Single.GetSpeed(out float speed);
        Assert.Equal((7f + 5f) * 3.4f, speed, 3);

        game.Fly();
        long expected = (long)((long)((MainObject.Single.CurrentHeight + OutsideParameters.HeightOpenPlanet_2) * Constant.ScoreX * 1.5f) / 100f * 100f);
        Assert.Equal(expected, Launch.Payout());
        Assert.Equal("$ " + expected.GetThiusendString(false), game.Shown("Payout"));
    }
}
