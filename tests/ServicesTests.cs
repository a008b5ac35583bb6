using UnityEngine;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void A_localised_text_gets_its_table_value()
    {
        var game = Launch.Start();
        Assert.Equal("Hold to launch", game.Shown("HoldToLaunch"));
        Assert.Equal("Speed", game.Shown("LevelSpeedTitle"));
    }

    [Fact]
    public void A_change_of_the_connection_reaches_the_game()
    {
        Engine.Reset();
        var game = Launch.Start();
        Engine.Online = false;
        game.Host.Wait(5f);
        Assert.False(AdRewardController.InternetConnection);

        Engine.Online = true;
        game.Host.Wait(5f);
        Assert.True(AdRewardController.InternetConnection);
        Assert.Contains("[promo] cross-promotion banner shown", game.Output);
    }
}
