using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void A_flight_launches_climbs_runs_out_of_fuel_and_opens_the_parachute()
    {
        var game = Launch.Start();
        var main = MainObject.Single;
        foreach (var (open, close) in new[] { ("settings", "close-settings"), ("rockets", "close-rockets") })
        {
            game.Click(open);
            game.Host.Wait(0.5f);
            game.Host.Tap();
            game.Host.Wait(1f);
            Assert.True(main.inMenu);
            game.Click(close);
            game.Host.Wait(1f);
        }

        int touches = 0;
        ControlManager.IsTouch += _ => touches++;
        game.Host.Hold(2f);
        Assert.Equal(1, touches);
        Assert.True(main.isStart);
        Assert.False(main.inMenu);
        Assert.True(main.Skin.FireRocket.activeSelf);
        Assert.True(main.CurrentHeight > 10f);
        Assert.True(main.CurrentFuel < main.TotalFuel);
        Assert.NotEqual("0", game.Shown("Height"));

        game.Fly(0f);
        Assert.False(main.Boom);
        Assert.Equal(0f, main.CurrentFuel);
        Assert.False(main.Skin.FireRocket.activeSelf);
        Assert.True(main.Skin.Parachute.activeSelf);
        Assert.Equal(((int)(main.CurrentHeight * Constant.ScoreX)).GetThiusendString(true), game.Shown("Height"));
        Assert.Equal("Flight complete", game.Shown("ResultsTitle"));
        Assert.Single(game.Events("End Fly"));
        Assert.Contains("[sound] WinBot 0.5", game.Output);
    }

    [Fact]
    public void A_parallax_layer_with_its_own_offset_leaves_the_next_layers_on_the_camera_offset()
    {
        var game = Launch.Start();
        var local = new GameObject("Local layer").AddComponent<ParallaxLayer>();
        local.transform.position = new Vector3(0f, 500f);
        local.LocalDelta = true;
        var plain = new GameObject("Plain layer").AddComponent<ParallaxLayer>();
        plain.transform.position = new Vector3(0f, 100f);
        plain.yRatio = 0.5f;
        float cameraStart = Camera.main.transform.position.y;
        game.Host.Hold(2f);
        float climbed = Camera.main.transform.position.y - cameraStart;
        Assert.True(climbed > 10f);
        Assert.Equal(100f + climbed * 0.5f, plain.transform.position.y, 0.01f);
    }

    [Fact]
    public void Holding_the_throttle_overheats_the_engine_and_pays_the_game_over_share()
    {
        var game = Launch.Start();
        game.Host.Hold(30f);

        var main = MainObject.Single;
        Assert.True(main.Boom);
        Assert.True(main.CurrentFuel > 0f);
        Assert.True(main.Skin.BoomFireParticle.isPlaying);
        Assert.Contains("[sound] BoomRocket 1", game.Output);
        Assert.Equal("Engine overheated!", game.Shown("ResultsTitle"));
        Assert.Equal("Overheat!", game.Shown("OverheatWarning"));
        Assert.Equal("$ " + Launch.Payout(OutsideParameters.EarningsAtGameOver).GetThiusendString(false), game.Shown("Payout"));
        Assert.Null(game.Shown("NewBest"));
    }

    [Fact]
    public void A_throttle_kept_lower_does_not_overheat()
    {
        var game = Launch.Start();
        for (int i = 0; i < 30 && MainObject.Single.CurrentFuel > 0; i++)
        {
            game.Host.Hold(0.3f);
            game.Host.Wait(0.7f);
        }
        game.Fly(0f);
        Assert.False(MainObject.Single.Boom);
        Assert.True(RocketBarController.Single.BarTemp.value < 1f);
    }
}
