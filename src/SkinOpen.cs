/*
 * Controls one rocket entry in the skin list. On Awake it decides whether the rocket is unlocked:
 * by default it compares the player's combined height against a threshold for the entry's index,
 * and when WipeNumberOpen is set it uses the saved wipe count instead. Unlocked entries show their
 * icon and raise the shared static CurrentOpen counter. The first time an entry is seen unlocked,
 * it sends a one-off analytics event and shows its new label. SelectSkin moves the highlight frame
 * tracked in the static _cacheSelectedRamka, passes the index to SkinsController to save and
 * apply, and shows an interstitial ad, while a locked entry only plays a sound.
 */
using System.Collections.Specialized;
using UnityEngine;
using UnityEngine.UI;

public class SkinOpen : MonoBehaviour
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
    private int WipeNumberOpen;
    [SerializeField]
    private GameObject LockGO;
    [SerializeField]
    private ScrollRect Scroll;

    /// <summary>
    /// Starts at -1 and goes up once per unlocked entry during Awake, so with rockets 0 and 1
    /// unlocked it ends at 1. It is static, so OnDestroy resets it for the next time the list is
    /// built.
    /// </summary>
    public static int CurrentOpen = -1;
    /// <summary>
    /// Static across all entries, so only one frame stays highlighted. It points at the frame of
    /// the currently selected rocket.
    /// </summary>
    private static GameObject _cacheSelectedRamka;
    public static int MaxHeight = 6500;
    private static int[] _percentHeight;
    private int _numSkin;
    private bool _skinOpen;

    /// <summary>
    /// Built lazily on first read and indexed by sibling position, so the entry's sibling index
    /// must stay below the table's 11 entries. Index 0 has threshold 0, which makes the first
    /// rocket open from the start.
    /// </summary>
    public static int[] PercentHeight
    {
        get
        {
            if (_percentHeight == null)
            {
                _percentHeight = new int[] {
                    0,
                    OutsideParameters.HeightOpenRocket_1,
                    OutsideParameters.HeightOpenRocket_2,
                    OutsideParameters.HeightOpenRocket_3,
                    OutsideParameters.HeightOpenRocket_4,
                    OutsideParameters.HeightOpenRocket_5,
                    OutsideParameters.HeightOpenRocket_6,
                    OutsideParameters.HeightOpenRocket_7,
                    900,
                    900,
                    900
                };

            }

            return _percentHeight;
        }
    }


    private void Awake()
    {
        PlayerPrefs.SetInt("OpenSaveRocket_0", 0);
        SaveManager.AdaptiveOldSave();
        int currentMaxHeight = (int)(MaxHeight * Constant.ScoreX);
        // The sibling index is the rocket number used for prefs keys, the threshold table and
        // SkinsController, so hierarchy order defines the numbering.
        _numSkin = transform.GetSiblingIndex();

        int currentActiveNumRocket = PlayerPrefs.GetInt("NumSkin");

        if (currentActiveNumRocket == _numSkin)
        {
            SelectedRamka.SetActive(true);
            _cacheSelectedRamka = SelectedRamka;
        }

        // The per-cent step is truncated to int before multiplying. For example, if the scaled
        // maximum is 6550, the step is 65 rather than 65.5, and a table value of 20 gives 1300.
        int currentHeightOpen = (int)((float)currentMaxHeight / 100) * PercentHeight[_numSkin];
        int playerHeight = (int)((SaveManager.GetCurrentRecord() + SaveManager.GetOldHeight()) * Constant.ScoreX);
        _skinOpen = playerHeight >= currentHeightOpen;

        bool changeScroll = false;
        // A positive WipeNumberOpen replaces the height result completely. The rocket opens once
        // the saved wipe count reaches that number, and the lock object shows until then.
        if (WipeNumberOpen > 0)
        {
            _skinOpen = WipeNumberOpen <= SaveManager.GetCurrentWipe();
            LockGO.SetActive(!_skinOpen);
            changeScroll = true;
        }

        if (_skinOpen)
        {
            // открытие ракеты
            RocketIcon.sprite = RocketOnSprite;
            CloseBox.SetActive(false);
            CurrentOpen++;

            // The "New_" flag stays 0 until the rocket is selected, so the label reappears on
            // every Awake until then. OpenSaveRocket still sends its event only once.
            if (_numSkin != 0 && PlayerPrefs.GetInt("New_" + _numSkin) == 0)
            {
                OpenSaveRocket(_numSkin);

                NewLabels.SetActive(true); // новая ракета

                if (changeScroll)
                {
                    // A value of 0 scrolls the list to its bottom. This happens only for
                    // wipe-gated rockets that are being shown as new.
                    Scroll.verticalNormalizedPosition = 0;
                }
            }
        }
        else
        {
            // прогрессинг открытия
            TextHeight.text = currentHeightOpen.GetThiusendString(false);
        }
    }

    private void OnDestroy()
    {
        CurrentOpen = -1;
    }

    public void SelectSkin()
    {
        // Selecting the rocket that is already selected does nothing. An unlocked rocket never
        // reaches the sound branch.
        if (_skinOpen && _cacheSelectedRamka != SelectedRamka)
        {
            // установка новой ракеты

            SelectedRamka.SetActive(true);
            _cacheSelectedRamka.SetActive(false);
            _cacheSelectedRamka = SelectedRamka;

            MonoSingleton<SkinsController>.Single.SetNewSkin(_numSkin);

            NewLabels.SetActive(false);
            // Marks the rocket as seen, so its new label stays hidden on later Awake calls.
            PlayerPrefs.SetInt("New_" + _numSkin, 1);


            // реклама
            MonoSingleton<AdRewardController>.Single.ShowInterstitialAd("ChangeSkinRocket");
        }
        else if (!_skinOpen)
        {
            // иначе озвучка
            MonoSingleton<SoundController>.Single.PlaySound(Sounds.Unavail, 0.6f);
        }
    }

    /// <summary>
    /// The per-rocket "OpenSaveRocket_" flag makes the unlock event fire at most once, however
    /// often Awake runs.
    /// </summary>
    public static void OpenSaveRocket(int numRocket)
    {
        if (PlayerPrefs.GetInt("OpenSaveRocket_" + numRocket) == 0)
        {
            PlayerPrefs.SetInt("OpenSaveRocket_" + numRocket, 1);
            SendEventOpenRocket(numRocket);
        }
    }

    /// <summary>
    /// Builds a one-pair payload whose ship id uses the same "ship_" + number form as
    /// Constant.CurrentRocket.
    /// </summary>
    public static void SendEventOpenRocket(int numRocket)
    {
        ListDictionary list = new ListDictionary();
        list.Add("ship_id", "ship_" + numRocket);
        AnalyticEventsController.SendEvent("ship_unlocked", list);
    }
}
