/*
 * Applies the saved rocket and planet choices. It shows only the chosen rocket and planet objects,
 * sets Constant.CurrentRocket and Constant.CurrentPlanet, and records the chosen rocket for
 * MainObject. SetNewSkin and SetNewSkinPlanet first save the new index to PlayerPrefs and then
 * re-run the same apply step.
 */
using UnityEngine;

public class SkinsController : MonoSingleton<SkinsController>
{
    [SerializeField]
    private GameObject SkinBox;
    [SerializeField]
    private GameObject[] SkinList;
    [SerializeField]
    private GameObject[] SkinListPlanet;

    /// <summary>
    /// False during Awake, so the first apply is silent and only later changes play the button
    /// sound.
    /// </summary>
    private bool _start;

    private void Awake()
    {
        SetCurrentSkinRocket();
        SetCurrentSkinPlanet();

        _start = true;
    }

    private void SetCurrentSkinRocket()
    {
        // Includes inactive children, so the index lines up with every rocket even while hidden.
        // The saved "NumSkin" value must be a valid index into this list.
        SkinBox[] list = SkinBox.GetComponentsInChildren<SkinBox>(true);

        for (int i = 0; i < list.Length; i++)
        {
            list[i].gameObject.SetActive(false);
        }

        int currentActiveNumRocket = PlayerPrefs.GetInt("NumSkin");
        list[currentActiveNumRocket].gameObject.SetActive(true);

        // устанавливаем номер ракеты в константы
        Constant.CurrentRocket = "ship_" + currentActiveNumRocket;

        // запоминаем скин для showcase
        MonoSingleton<MainObject>.Single.Skin = list[currentActiveNumRocket];

        if (_start)
        {
            MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.7f);
        }
    }

    private void SetCurrentSkinPlanet()
    {
        for (int i = 0; i < SkinListPlanet.Length; i++)
        {
            SkinListPlanet[i].gameObject.SetActive(false);
        }

        int currentActiveNumPlanet = PlayerPrefs.GetInt("NumSkinPlanet");
        SkinListPlanet[currentActiveNumPlanet].gameObject.SetActive(true);

        // устанавливаем номер планеты в константы
        Constant.CurrentPlanet = "world_" + (currentActiveNumPlanet + 1);

        if (_start)
        {
            MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.7f);
        }
    }

    public void SetNewSkin(int number)
    {
        PlayerPrefs.SetInt("NumSkin", number);
        SetCurrentSkinRocket();
    }

    public void SetNewSkinPlanet(int number)
    {
        PlayerPrefs.SetInt("NumSkinPlanet", number);
        SetCurrentSkinPlanet();
    }

}
