/*
 * Serves the game's balance values through the static OutsideParameters facade, which reads them
 * from a lazily created ProjectGameSettingsOffline. Because nothing here assigns that object's
 * fields, every value comes from its field initializers. Some getters rescale the stored number
 * before returning it, turning milliseconds into seconds, percentages into fractions, or
 * quartering planet heights. ProjectGameSettings repeats the same fields and defaults as a
 * serializable subclass of the KWGameSettings base settings type. OutsideParameters never reads
 * it.
 */
using UnityEngine;

public static class OutsideParameters
{
    /// <summary>
    /// Backing instance for ProjectSettings. It stays null until the first property read.
    /// </summary>
    private static ProjectGameSettingsOffline _projectSettings;

    /// <summary>
    /// The first access creates the settings object, and every later access returns that same
    /// instance. All values therefore come from one shared object.
    /// </summary>
    private static ProjectGameSettingsOffline ProjectSettings
    {
        get
        {
            if (_projectSettings == null)
            {
                _projectSettings = new ProjectGameSettingsOffline();
            }

            return _projectSettings;
        }
    }


    /// <summary>
    /// Each plain getter below returns the stored field unchanged. Int fields such as
    /// DefaultCostSpeed widen implicitly to float where the property type is float.
    /// </summary>
    public static int CountToFreeSpeed => ProjectSettings.CountToFreeSpeed;

    public static int CountToFreeFuel => ProjectSettings.CountToFreeFuel;

    public static int CountToFreeEarn => ProjectSettings.CountToFreeEarn;
    public static int CountToFreeOffline => ProjectSettings.CountToFreeOffline;

    /// <summary>
    /// The stored milliseconds are divided by 1000f to give seconds. The field has no initializer,
    /// so the default is 0 and this returns 0f.
    /// </summary>
    public static float TimeToOpenParachute => ProjectSettings.TimeToOpenParachute / 1000f;
    public static float EarningsAtGameOver => ProjectSettings.EarningsAtGameOver;

    public static float EarningsAtNewRecord => ProjectSettings.EarningsAtNewRecord;
    public static float EarningsAtNewRecordMultiplier => ProjectSettings.EarningsAtNewRecordMultiplier;
    /// <summary>
    /// The iPhone player uses StartOfflineSecond, and every other platform uses
    /// StartOfflineSecondAndroid. Integer division truncates, so the defaults give 7000 / 1000 = 7
    /// and 60000 / 1000 = 60 seconds.
    /// </summary>
    public static int StartOfflineSecond => Application.platform == RuntimePlatform.IPhonePlayer ? ProjectSettings.StartOfflineSecond / 1000 : ProjectSettings.StartOfflineSecondAndroid / 1000;
    /// <summary>
    /// With the default 86400000 ms, this yields 86400 seconds.
    /// </summary>
    public static int EndOfflineSecond => ProjectSettings.EndOfflineSecond / 1000;


    public static float DefaultSpeed => ProjectSettings.DefaultSpeed;
    public static float DefaultFuel => ProjectSettings.DefaultFuel;
    public static float DefaultEarn => ProjectSettings.DefaultEarn;
    public static float DefaultOffline => ProjectSettings.DefaultOffline;
    public static float IncreaseSpeed => ProjectSettings.IncreaseSpeed;
    public static float IncreaseFuel => ProjectSettings.IncreaseFuel;
    public static float IncreaseEarn => ProjectSettings.IncreaseEarn;
    public static float IncreaseOffline => ProjectSettings.IncreaseOffline;

    public static float DefaultCostSpeed => ProjectSettings.DefaultCostSpeed;
    public static float DefaultCostFuel => ProjectSettings.DefaultCostFuel;
    public static float DefaultCostEarn => ProjectSettings.DefaultCostEarn;
    public static float DefaultCostOffline => ProjectSettings.DefaultCostOffline;


    public static float MultiplierSpeed => ProjectSettings.MultiplierSpeed;
    public static float MultiplierFuel => ProjectSettings.MultiplierFuel;
    public static float MultiplierEarn => ProjectSettings.MultiplierEarn;
    public static float MultiplierOffline => ProjectSettings.MultiplierOffline;

    public static float ZoomCameraMultiplier => ProjectSettings.ZoomCameraMultiplier;
    public static float AccelerationMultiplier => ProjectSettings.AccelerationMultiplier;
    public static float DeccelerationMultiplier => ProjectSettings.DeccelerationMultiplier;
    
    public static float AirEffects => ProjectSettings.AirEffects;
    public static float FireAirEffects => ProjectSettings.FireAirEffects;
    public static float SteamEffects => ProjectSettings.SteamEffects;
    public static float RedGlowEffects => ProjectSettings.RedGlowEffects;

    /// <summary>
    /// Converts a percentage-style value into a fraction: the default 0.6 becomes 0.006, and the
    /// cooldown default 0.65 becomes 0.0065.
    /// </summary>
    public static float OverheatSpeed => ProjectSettings.OverheatSpeed / 100f;
    public static float OverheatCooldownSpeed => ProjectSettings.OverheatCooldownSpeed / 100f;
    
    /// <summary>
    /// Integer division by 4. The defaults 26000, 32000 and 38000 give 6500, 8000 and 9500, and any
    /// remainder is dropped.
    /// </summary>
    public static int HeightOpenPlanet_2 => ProjectSettings.HeightOpenPlanet_2 / 4;
    public static int HeightOpenPlanet_3 => ProjectSettings.HeightOpenPlanet_3 / 4;
    public static int HeightOpenPlanet_4 => ProjectSettings.HeightOpenPlanet_4 / 4;

    public static int HeightOpenRocket_1 => ProjectSettings.HeightOpenRocket_1;
    public static int HeightOpenRocket_2 => ProjectSettings.HeightOpenRocket_2;
    public static int HeightOpenRocket_3 => ProjectSettings.HeightOpenRocket_3;
    public static int HeightOpenRocket_4 => ProjectSettings.HeightOpenRocket_4;
    public static int HeightOpenRocket_5 => ProjectSettings.HeightOpenRocket_5;
    public static int HeightOpenRocket_6 => ProjectSettings.HeightOpenRocket_6;
    public static int HeightOpenRocket_7 => ProjectSettings.HeightOpenRocket_7;


    public static int CountToUpgradeLabelSpeed => ProjectSettings.CountToUpgradeLabelSpeed;
    public static int CountToUpgradeLabelFuel => ProjectSettings.CountToUpgradeLabelFuel;
    public static int CountToUpgradeLabelEarn => ProjectSettings.CountToUpgradeLabelEarn;
    public static int CountToUpgradeLabelOffline => ProjectSettings.CountToUpgradeLabelOffline;
}

/// <summary>
/// Serializable settings type with the same fields and defaults as ProjectGameSettingsOffline. Its
/// base class comes from the KWGameSettings library.
/// </summary>
[System.Serializable]
public class ProjectGameSettings : KWGameSettings.GameSettings.GameSettings
{
    /// <summary>
    /// Stored in milliseconds, since OutsideParameters divides the offline copy's value by 1000.
    /// </summary>
    public int TimeToOpenParachute;
    public int CountToFreeSpeed = 4;
    public int CountToFreeFuel = 4;
    public int CountToFreeEarn = 4;

    public int CountToFreeOffline = 4;
    public float EarningsAtGameOver = 0.1f;
    public float EarningsAtNewRecord = 0.05f;
    public float EarningsAtNewRecordMultiplier = 1f;
    
    public int StartOfflineSecond = 7000;
    public int StartOfflineSecondAndroid = 60000;

    public int EndOfflineSecond = 86400000;



    public float DefaultSpeed = 7f;
    public float DefaultFuel = 6f;
    /// <summary>
    /// Has no initializer, so it defaults to 0.
    /// </summary>
    public float DefaultEarn;
    public float DefaultOffline = 0.15f;

    public float IncreaseSpeed = 1f;
    public float IncreaseFuel = 2f;
    public float IncreaseEarn = 2f;
    public float IncreaseOffline = 0.1f;

    public float MultiplierSpeed = 1f;
    public float MultiplierFuel = 1f;
    public float MultiplierEarn = 1f;
    public float MultiplierOffline = 1f;

    public int DefaultCostSpeed = 40;
    public int DefaultCostFuel = 40;
    public int DefaultCostEarn = 40;
    public int DefaultCostOffline = 40;

    public float ZoomCameraMultiplier = 1;
    public float AccelerationMultiplier = 1;
    public float DeccelerationMultiplier = 1;
    
    public float AirEffects = 0;
    public float FireAirEffects = 0.6f;
    public float SteamEffects = 0.4f;
    public float RedGlowEffects = 0.55f;
    
    public float OverheatSpeed = 0.6f;
    public float OverheatCooldownSpeed = 0.65f;

    public int HeightOpenPlanet_2 = 26000;
    public int HeightOpenPlanet_3 = 32000;
    public int HeightOpenPlanet_4 = 38000;

    public int HeightOpenRocket_1 = 4;
    public int HeightOpenRocket_2 = 10;
    public int HeightOpenRocket_3 = 20;
    public int HeightOpenRocket_4 = 35;
    public int HeightOpenRocket_5 = 50;
    public int HeightOpenRocket_6 = 65;
    public int HeightOpenRocket_7 = 85;

    public int CountToUpgradeLabelSpeed = 4;
    public int CountToUpgradeLabelFuel = 4;
    public int CountToUpgradeLabelEarn = 4;
    public int CountToUpgradeLabelOffline = 4;
}


/// <summary>
/// Plain in-memory settings holder that OutsideParameters instantiates. Keeping its initializers in
/// step with ProjectGameSettings keeps both types reporting the same defaults.
/// </summary>
public class ProjectGameSettingsOffline
{
    public int TimeToOpenParachute;
    public int CountToFreeSpeed = 4;
    public int CountToFreeFuel = 4;
    public int CountToFreeEarn = 4;

    public int CountToFreeOffline = 4;
    public float EarningsAtGameOver = 0.1f;
    public float EarningsAtNewRecord = 0.05f;
    public float EarningsAtNewRecordMultiplier = 1f;

    public int StartOfflineSecond = 7000;
    public int StartOfflineSecondAndroid = 60000;

    public int EndOfflineSecond = 86400000;



    public float DefaultSpeed = 7f;
    public float DefaultFuel = 6f;
    public float DefaultEarn;
    public float DefaultOffline = 0.15f;

    public float IncreaseSpeed = 1f;
    public float IncreaseFuel = 2f;
    public float IncreaseEarn = 2f;
    public float IncreaseOffline = 0.1f;

    public float MultiplierSpeed = 1f;
    public float MultiplierFuel = 1f;
    public float MultiplierEarn = 1f;
    public float MultiplierOffline = 1f;

    public int DefaultCostSpeed = 40;
    public int DefaultCostFuel = 40;
    public int DefaultCostEarn = 40;
    public int DefaultCostOffline = 40;

    public float ZoomCameraMultiplier = 1;
    public float AccelerationMultiplier = 1;
    public float DeccelerationMultiplier = 1;
    
    public float AirEffects = 0;
    public float FireAirEffects = 0.6f;
    public float SteamEffects = 0.4f;
    public float RedGlowEffects = 0.55f;
    
    public float OverheatSpeed = 0.6f;
    public float OverheatCooldownSpeed = 0.65f;

    public int HeightOpenPlanet_2 = 26000;
    public int HeightOpenPlanet_3 = 32000;
    public int HeightOpenPlanet_4 = 38000;

    public int HeightOpenRocket_1 = 4;
    public int HeightOpenRocket_2 = 10;
    public int HeightOpenRocket_3 = 20;
    public int HeightOpenRocket_4 = 35;
    public int HeightOpenRocket_5 = 50;
    public int HeightOpenRocket_6 = 65;
    public int HeightOpenRocket_7 = 85;

    public int CountToUpgradeLabelSpeed = 4;
    public int CountToUpgradeLabelFuel = 4;
    public int CountToUpgradeLabelEarn = 4;
    public int CountToUpgradeLabelOffline = 4;
}
