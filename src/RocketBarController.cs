using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The flight HUD's bars: the engine's heat and the fuel left, in percent.
/// </summary>
public class RocketBarController : MonoSingleton<RocketBarController>
{
    [SerializeField] public Slider BarTemp;
    [SerializeField] public Slider BarFuel;
}
