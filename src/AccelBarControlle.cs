using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The throttle's bar, 0 to 1; MainObject moves it while the rocket flies.
/// </summary>
public class AccelBarControlle : MonoSingleton<AccelBarControlle>
{
    [SerializeField] public Slider Bar;
}
