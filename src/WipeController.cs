using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The reset ("wipe"): the progress starts again on the next planet, with a bigger payout.
/// </summary>
public class WipeController : MonoSingleton<WipeController>
{
    /// <summary>
    /// Earnings added by each reset, as a share of the base payout.
    /// </summary>
    private const float BonusPerWipe = 0.5f;

    [SerializeField] private GameObject WindowWipe;

    /// <summary>
    /// The earnings multiplier of resets: 1 with none, 1.5 after one, 2 after two.
    /// </summary>
    public static float GetBonusEarning => 1f + BonusPerWipe * SaveManager.GetCurrentWipe();

    public void ShowWindowWipe(bool show)
    {
        WindowWipe.SetActive(show);
    }

    /// <summary>
    /// The record moves into the old height and starts again from 0; the speed and fuel levels
    /// become the old levels, so the flight falls back while the prices keep climbing; the money
    /// stays; the next planet is chosen, and so no longer new, and the scene reloads.
    /// </summary>
    public void Wipe()
    {
        int wipe = SaveManager.GetCurrentWipe() + 1;
        SaveManager.SetOldHeight((int)(SaveManager.GetOldHeight() + SaveManager.GetCurrentRecord()));
        SaveManager.SetCurrentRecord(0);
        SaveManager.SetOldSpeedUpdate(SaveManager.GetSpeedUpdate());
        SaveManager.SetOldFuelUpdate(SaveManager.GetFuelUpdate());
        SaveManager.SetCurrentWipe(wipe);
        PlayerPrefs.Save();
        MonoSingleton<SkinsController>.Single.SetNewSkinPlanet(wipe);
        PlayerPrefs.SetInt("NewPlanet_" + wipe, 1);
        MonoSingleton<CameraManager>.Single.SetNewGradient();
        SceneManager.LoadScene("MainScene");
    }
}
