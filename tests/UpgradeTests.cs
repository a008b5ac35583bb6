using UnityEngine;
using Xunit;

public class UpgradeTests
{
    [Fact]
    public void A_paid_upgrade_takes_its_price_raises_the_level_and_speeds_the_next_flight()
    {
        var game = Launch.Start();
        SaveManager.SetMoney(1000);
        Assert.Equal("$ 60", game.Shown("CountUpgradeSpeed"));

        game.Click("speed");
        Assert.Equal(940, SaveManager.GetMoney());
        Assert.Equal(1, SaveManager.GetSpeedUpdate());
        Assert.Equal("3 040 mph", game.Shown("LevelSpeed"));
        Assert.Contains("[sound] PurchaseSound 1", game.Output);
        Assert.Contains("[ads] interstitial SuccessUpgrade", game.Output);
        var upgrade = Assert.Single(game.Events("upgrade_speed"));
        Assert.Equal(60L, upgrade.data["cost"]);
        Assert.Equal(1, upgrade.data["level"]);

        game.Host.Hold(0.5f);
        var main = MainObject.Single;
        float thrust = 0.25f + 0.75f * main.Accelerator.value;
        Assert.Equal((7f + 2f) * 3.4f, main.Skin.RigidbodyRocket.velocity.y / thrust, 1);
    }

    [Fact]
    public void Too_little_money_refuses_the_upgrade()
    {
        var game = Launch.Start();
        game.Click("fuel");

        Assert.Contains("[sound] Unavail 1", game.Output);
        Assert.Equal(0, SaveManager.GetFuelUpdate());
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.Empty(game.Events("upgrade_fuel"));
    }

    [Fact]
    public void Missed_chances_make_an_upgrade_free_for_a_video()
    {
        var game = Launch.Start();
        Assert.Null(game.Shown("FreeFuel"));
        for (int i = 0; i < OutsideParameters.CountToFreeFuel; i++)
            game.Reload();
        Assert.Equal("Free", game.Shown("FreeFuel"));

        game.Click("fuel");
        Assert.Contains("[ads] rewarded video reward_upgrade", game.Output);
        game.Host.Wait(1f);
        Assert.Equal(1, SaveManager.GetFuelUpdate());
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.Equal(0L, Assert.Single(game.Events("upgrade_fuel")).data["cost"]);
        Assert.Null(game.Shown("FreeFuel"));
    }
}
