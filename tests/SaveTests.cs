using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void Progress_comes_back_after_a_new_start_and_is_kept_encrypted()
    {
        string prefs = Launch.TempPrefs();
        var game = Launch.Start(prefs);
        game.Fly();
        game.Click("collect");
        game.Host.Wait(1f);
        game.Click("speed");
        long money = SaveManager.GetMoney();
        float record = SaveManager.GetCurrentRecord();
        game.Host.Quit();

        game = Launch.Start(prefs);
        Assert.Equal(money, SaveManager.GetMoney());
        Assert.Equal(record, SaveManager.GetCurrentRecord());
        Assert.Equal(1, SaveManager.GetSpeedUpdate());
        Assert.Equal(money.GetThiusendString(), game.Shown("Money"));
        var values = File.ReadAllLines(prefs).Select(l => l.Split('\t').Last());
        Assert.DoesNotContain(money.ToString(), values);
        Assert.DoesNotContain(record.ToString(), values);
    }

    [Fact]
    public void Old_plain_values_are_carried_over_once()
    {
        string prefs = Launch.TempPrefs();
        Directory.CreateDirectory(Path.GetDirectoryName(prefs));
        File.WriteAllLines(prefs, new[]
        {
            "StartSetting_2.0_Final\tint\t1", "TotalScore\tint\t500", "PlayerRecord\tfloat\t120",
            "OldHeight\tint\t30", "UpgrSpeed\tint\t3", "UpgrFuel\tint\t2", "SoundOn\tint\t1", "TotalMoney\tstring\t1000",
        });
        var game = Launch.Start(prefs);
        Assert.Equal(1500, SaveManager.GetMoney());
        Assert.Equal(120f, SaveManager.GetCurrentRecord());
        Assert.Equal(30f, SaveManager.GetOldHeight());
        Assert.Equal(3, SaveManager.GetSpeedUpdate());
        Assert.Equal(2, SaveManager.GetFuelUpdate());
        PlayerPrefs.SetInt("TotalScore", 500);
        game.Host.Quit();

        Launch.Start(prefs);
        Assert.Equal(1500, SaveManager.GetMoney());
        Assert.Equal(3, SaveManager.GetSpeedUpdate());
    }
}
