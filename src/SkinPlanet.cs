/*
 * Controls one planet entry in the skin list. A planet is unlocked when the saved wipe count is at
 * least its sibling index. If it is still locked but the player's height has reached its threshold
 * and it is the next planet in order, it is shown as available for an extra opening through the
 * wipe window. Awake counts the unlocked entries in the static CurrentOpen. Start then uses that
 * count to show a plain lock on every locked planet except the next one. SelectSkin swaps the
 * highlight frame, saves and applies the planet through SkinsController, updates the camera
 * gradient and shows an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinPlanet : MonoBehaviour
{
    [SerializeField]
    private GameObject SelectedRamka;
    [SerializeField]
    private GameObject CloseBox;
    [SerializeField]
    private Text TextHeight;
    [SerializeField]
    private Image RocketIcon;
    [SerializeField]
    private Sprite RocketOnSprite;
    [SerializeField]
    private GameObject NewLabels;
    [SerializeField]
    private GameObject LockGO;
    [SerializeField]
    private GameObject CheckGO;

    /// <summary>
    /// Counts unlocked planets from -1 during Awake. Start reads it, and OnDestroy resets it.
    /// </summary>
    public static int CurrentOpen = -1;

    private static GameObject _cacheSelectedRamka;
    private static int[] _percentHeight;
    private bool _heightCorrect;
    private int _numSkin;
    private bool _skinOpen;

    /// <summary>
    /// Has four entries, so the entry's sibling index must be 0 to 3. Index 0 has threshold 0.
    /// </summary>
    public static int[] PercentHeight
    {
        get
        {
            if (_percentHeight == null)
            {
                _percentHeight = new int[] {
                    0,
                    OutsideParameters.HeightOpenPlanet_2,
                    OutsideParameters.HeightOpenPlanet_3,
                    OutsideParameters.HeightOpenPlanet_4,
                };

            }

            return _percentHeight;
        }
    }

    private void Awake()
    {
        SaveManager.AdaptiveOldSave();
        _numSkin = transform.GetSiblingIndex();

        // Unlike rockets, the stored old height is added to the threshold before scaling by
        // Constant.ScoreX.
        int currentHeghtOpen = (int)((PercentHeight[_numSkin] + SaveManager.GetOldHeight()) * Constant.ScoreX);
        int currentActiveNumPlanet = PlayerPrefs.GetInt("NumSkinPlanet");

        if (currentActiveNumPlanet == _numSkin)
        {
            SelectedRamka.SetActive(true);
            _cacheSelectedRamka = SelectedRamka;
        }

        // проверяем открыта ли планета
        _skinOpen = SaveManager.GetCurrentWipe() >= _numSkin;

        if (_skinOpen)
        {
            // открытие планеты
            RocketIcon.sprite = RocketOnSprite;
            CloseBox.SetActive(false);
            CurrentOpen++;

            if (_numSkin != 0 && PlayerPrefs.GetInt("NewPlanet_" + _numSkin) == 0)
            {
                NewLabels.SetActive(true); // новая планета
            }
        }
        else
        {
            // прогрессинг открытия
            int playerHeight = (int)((SaveManager.GetCurrentRecord() + SaveManager.GetOldHeight()) * Constant.ScoreX);

            _heightCorrect = playerHeight >= currentHeghtOpen;

            // Only the planet right after the last unlocked one can be offered. With wipe count 1,
            // that is planet 2 once the height is reached, while planet 3 stays closed even if the
            // height is reached.
            if (_heightCorrect && SaveManager.GetCurrentWipe() + 1 == _numSkin)
            {
                // открывается окно с дополнительным открытием за рекламу
                RocketIcon.sprite = RocketOnSprite;

                if (_numSkin != 0 && PlayerPrefs.GetInt("NewPlanet_" + _numSkin) == 0)
                {
                    NewLabels.SetActive(true); // новая планета
                }

            }

            TextHeight.text = currentHeghtOpen.GetThiusendString(false);


            

        }

        CheckGO.SetActive(false);
    }

    private void Start()
    {
        // Start runs after the Awake calls have counted the unlocked planets. For example, with
        // planets 0 and 1 open, CurrentOpen is 1, so planet 2 keeps its close box and planet 3 is
        // locked.
        if (!_skinOpen && CurrentOpen + 1 != _numSkin) // simple close planet
        {
            LockGO.SetActive(true);
            CloseBox.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        CurrentOpen = -1;
    }

    public void SelectSkin()
    {
        if (_skinOpen && _cacheSelectedRamka != SelectedRamka)
        {
            // установка новой планеты

            SelectedRamka.SetActive(true);
            _cacheSelectedRamka.SetActive(false);
            _cacheSelectedRamka = SelectedRamka;

            MonoSingleton<SkinsController>.Single.SetNewSkinPlanet(_numSkin);

            NewLabels.SetActive(false);
            PlayerPrefs.SetInt("NewPlanet_" + _numSkin, 1);

            MonoSingleton<CameraManager>.Single.SetNewGradient();


            // реклама
            MonoSingleton<AdRewardController>.Single.ShowInterstitialAd("ChangeSkinPlanet");
        }
        else if (!_skinOpen)
        {
            // показываем окно
            if (_heightCorrect)
            {
                MonoSingleton<WipeController>.Single.ShowWindowWipe(true);
            }
            else
            {
                MonoSingleton<SoundController>.Single.PlaySound(Sounds.Unavail, 0.6f);
            }
        }
    }
}
