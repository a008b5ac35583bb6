using UnityEngine;
using Xunit;

public class ResultsTests
{
    [Fact]
    public void Collect_pays_the_payout_and_the_new_best_bonus()
    {
        var game = Launch.Start();
        game.Fly();
        long payout = Launch.Payout();
        long bonus = FinalWindow.Single.Bonus;
        Assert.True(bonus > 0);
        Assert.Equal("$ " + payout.GetThiusendString(false), game.Shown("Payout"));
        Assert.Equal("New best +$" + bonus.GetThiusendString(), game.Shown("NewBest"));

        game.Click("collect");
        game.Host.Wait(1.5f);
        Assert.Equal(payout + bonus, SaveManager.GetMoney());
        Assert.Equal((payout + bonus).GetThiusendString(), game.Shown("Money"));
        Assert.True(MainObject.Single.inMenu);
    }

    [Fact]
    public void Double_pays_twice_after_the_video()
    {
        var game = Launch.Start();
        game.Fly();
        long payout = Launch.Payout() + FinalWindow.Single.Bonus;

        game.Click("double");
        Assert.Contains("[ads] rewarded video double_game_over", game.Output);
        game.Host.Wait(1f);
        Assert.Equal(2 * payout, SaveManager.GetMoney());
    }

    [Fact]
    public void Double_while_offline_shows_the_notice_and_pays_nothing()
    {
        var game = Launch.Start();
        game.Fly();
        Engine.Online = false;
        game.Host.Wait(1f);

        game.Click("double");
        game.Host.Wait(1f);
        Assert.Equal("No internet connection", game.Shown("NoConnectionText"));
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.True(FinalWindow.Single.gameObject.activeSelf);
        game.Host.Wait(3f);
        Assert.Null(game.Shown("NoConnectionText"));

        Engine.Online = true;
        game.Host.Wait(1f);
        game.Click("double");
        game.Host.Wait(1f);
        Assert.True(SaveManager.GetMoney() > 0);
    }
}
