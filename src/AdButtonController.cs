using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a window's rewarded-video button and shows it while that window's video is available.
/// </summary>
public class AdButtonController : MonoBehaviour
{
    [SerializeField] private TypeWindow Window;

    private static readonly List<AdButtonController> Buttons = new List<AdButtonController>();

    private void Awake()
    {
        Buttons.Add(this);
    }

    private void OnDestroy()
    {
        Buttons.Remove(this);
    }

    public static void Check(TypeWindow window)
    {
        var video = window == TypeWindow.FinalWindow ? ListRewardAds.double_game_over : ListRewardAds.double_while_away;
        foreach (var button in Buttons)
        {
            if (button.Window == window)
            {
                button.gameObject.SetActive(MonoSingleton<AdRewardController>.Single.isAvailableReward(video));
            }
        }
    }
}
