using UnityEngine;

/// <summary>
/// The overheat warning.
/// </summary>
public class AcelleratorManager : MonoSingleton<AcelleratorManager>
{
    [SerializeField] private GameObject CoolWarning;

    public void ShowCool(bool show)
    {
        CoolWarning.SetActive(show);
    }
}
