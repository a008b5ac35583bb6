using DG.Tweening;
using KWCore;
using System.Collections.Specialized;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SettingWindowController : MonoSingleton<SettingWindowController>
{
    [SerializeField] private CanvasGroup FadeWindow;
    [SerializeField] private Transform AnimateWindow;

    [SerializeField] private Image HapticCheck;
    [SerializeField] private Image SoundCheck;

    [SerializeField] private Sprite[] CheckSoundTexture;
    [SerializeField] private Sprite[] CheckHapticTexture;

    private bool _isOpen;

    private void OnApplicationPause(bool pause)
    {

       if(pause)
       {

       }
       else if(_isOpen)
       {
            CloseWindow(false);
       }
    
    }

    private void Start()
    {
        this.gameObject.SetActive(false);

        FadeWindow.interactable = false;
        FadeWindow.blocksRaycasts = false;
    }

    private void OnEnable()
    {
        ChangeSoundSetting(false);
        ChangeHapticSetting(false);
    }

    public void OpenWindow()
    {
        _isOpen = true;

        gameObject.SetActive(true);
        Constant.EventSystem.SetActive(false);

        this.transform.localPosition = new Vector3(0f, 0f, -70f);
        AnimateWindow.localScale = new Vector3(0.85f, 0.85f, 1f);

        DOTween.Sequence().Append(AnimateWindow.transform.DOScale(1.07f, 0.3f)).
                           Append(AnimateWindow.transform.DOScale(1f, 0.2f));
        FadeWindow.DOFade(1f, 0.25f).OnComplete(() =>
        {
            FadeWindow.interactable = true;
            FadeWindow.blocksRaycasts = true;
            Constant.EventSystem.SetActive(true);
        });

        if(MonoSingleton<MainObject>.Single.inMenu)
        {
            MonoSingleton<UICounts>.Single.StartMenu.DOFade(0f, 0.2f);
            MonoSingleton<UICounts>.Single.BarIndicator.DOFade(0f, 0.2f);
            MonoSingleton<StarTextController>.Single.Hidden();
        }

        AnalyticEventsController.SendEvent("settings_pressed", null);
    }

    public void CloseWindow(bool withSound = true)
    {
        _isOpen = false;

        Constant.EventSystem.SetActive(false);

        AnimateWindow.transform.DOScale(0.85f, 0.3f);
        FadeWindow.DOFade(0f, 0.3f).OnComplete(() =>
         {
             FadeWindow.interactable = false;
             FadeWindow.blocksRaycasts = false;
             Constant.EventSystem.SetActive(true);

             this.gameObject.SetActive(false);
         });

        if (MonoSingleton<MainObject>.Single.inMenu)
        {
            MonoSingleton<UICounts>.Single.StartMenu.DOFade(1f, 0.2f);
            MonoSingleton<UICounts>.Single.BarIndicator.DOFade(1f, 0.2f);
            MonoSingleton<StarTextController>.Single.Show();
        }

        if (withSound)
            MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.7f);
    }

    public void ChangeSoundSetting(bool change = true)
    {
        int soundSet = PlayerPrefs.GetInt("SoundOn");
        if (change)
        {
            soundSet = soundSet == 0 ? 1 : 0;

            PlayerPrefs.SetInt("SoundOn", soundSet);
            MonoSingleton<SoundController>.Single.RefreshSetting();
            MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.7f);

            var data = new ListDictionary();
            data.Add("status", soundSet == 1 ? "on" : "off");
            AnalyticEventsController.SendEvent("sound_toggled", data);
        }
        else
        {
            MonoSingleton<SoundController>.Single.RefreshSetting();
        }

        SoundCheck.sprite = CheckSoundTexture[soundSet];
    }

    public void ChangeHapticSetting(bool change = true)
    {
        int hapticSet = PlayerPrefs.GetInt("HapticOn");
        if (change)
        {
            hapticSet = hapticSet == 0 ? 1 : 0;
            
            PlayerPrefs.SetInt("HapticOn", hapticSet);
            MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.7f);

            var data = new ListDictionary();
            data.Add("status", hapticSet == 1 ? "on" : "off");
            AnalyticEventsController.SendEvent("haptic_toggled", data);
        }

        HapticCheck.sprite = CheckHapticTexture[hapticSet];
        HapticController.Enable = hapticSet == 1;
    }

    public void RestoreInApp()
    {
        MonoSingleton<InAppMagager>.Single.RestorePurchases();
        MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.7f);
    }

    public void OpenPP()
    {
        InAppBrowser.OpenBrowser("https://privacy.example/PRIVACYANDDATAPOLICY.html");
        MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.4f);
    }

    public void OpenEllavio()
    {
        AnalyticEventsController.SendEvent("publish_pressed", null);
        InAppBrowser.OpenBrowser("http://www.publisher.example");
        MonoSingleton<SoundController>.Single.PlaySound(Sounds.Button, 0.4f);
    }

    public void OpenMail()
    {
        string playerID = Umbrella.Instance.Server.GetPlayerID();

        string recepient = Umbrella.Instance.Localisation
            .GetLocalisedString("Feedback.EmailRecipient");

        string subject = MyEscapeURL (string.Format (Umbrella.Instance.Localisation
            .GetLocalisedString ("Feedback.EmailSubject"), "Rocket Sky!"));

        string body = MyEscapeURL(string.Format(Umbrella.Instance.Localisation
            .GetLocalisedString("Feedback.EmailBody"), playerID));
        Application.OpenURL("mailto:" + recepient + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        return UnityWebRequest.EscapeURL (url).Replace ("+","%20");
    }
}
