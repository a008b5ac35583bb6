using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BotLine : MonoBehaviour
{
    [SerializeField] private Text TextNick;
    [SerializeField] private Image FlagImage;

    [SerializeField] private GameObject BoxToAnimation;
    [SerializeField] private GameObject BoxFierworks;
    [SerializeField] private Image[] SpritesFon;

    private static string[] _textNick;
    private static Sprite[] _flagImage;
    private static float[] _height;
    private static bool[] _rocketUp;

    public static float MaxHeight;

    private static Color _closeColor;
    private static Color _normalColor;

    private Vector3 _currentPosition;

    private void Awake()
    {
        SaveManager.AdaptiveOldSave();

        if(_textNick == null)
        {
            _textNick = new string[10];
        }

        if(_flagImage == null)
        {
            _flagImage = new Sprite[10];
        }

        if(_height == null)
        {
            _height = new float[10];
        }

        if(_rocketUp == null)
        {
            _rocketUp = new bool[10];
        }

        _closeColor = new Color(0.4862745f, 0.4862745f, 0.4862745f, 1f);
        _normalColor = new Color(0.07058824f, 0.54509807f, 0.10980392f, 1f);

        if (_height[this.transform.GetSiblingIndex()] > 0)
        {
            TextNick.text = _textNick[this.transform.GetSiblingIndex()];
            FlagImage.sprite = _flagImage[this.transform.GetSiblingIndex()];

            _currentPosition = this.transform.position;
            _currentPosition.y = _height[this.transform.GetSiblingIndex()];

            this.transform.position = _currentPosition;

            if (_rocketUp[this.transform.GetSiblingIndex()])
            {
                SetRocketUp(false);
            }
        }

        if(MaxHeight < _height[this.transform.GetSiblingIndex()])
        {
            MaxHeight = _height[this.transform.GetSiblingIndex()];
        }
    }

    public void UpdateData(string nick, Sprite flag, float height)
    {
        this.gameObject.SetActive(true);

        _textNick[this.transform.GetSiblingIndex()] = nick;
        _flagImage[this.transform.GetSiblingIndex()] = flag;
        _height[this.transform.GetSiblingIndex()] = height;
        _rocketUp[this.transform.GetSiblingIndex()] = false;

        TextNick.text = _textNick[this.transform.GetSiblingIndex()];
        FlagImage.sprite = _flagImage[this.transform.GetSiblingIndex()];

        _currentPosition = this.transform.position;
        _currentPosition.y = _height[this.transform.GetSiblingIndex()];

        this.transform.position = _currentPosition;

        BoxToAnimation.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

        for (int i = 0; i < SpritesFon.Length; i++)
        {
            SpritesFon[i].color = _normalColor;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!MonoSingleton<MainObject>.Single.Boom && collision.gameObject.tag.Equals("Rocket") && !_rocketUp[this.transform.GetSiblingIndex()])
        {
            SetRocketUp();

            _rocketUp[this.transform.GetSiblingIndex()] = true;

            HapticController.UseHaptic(HapticList.ImpactMedium);
        }
    }

    private void SetRocketUp(bool anim = true)
    {
        if (anim)
        {
            BoxToAnimation.transform.DOScale(new Vector3(0.4f, 0.4f, 1f), 0.35f);

            BoxFierworks.SetActive(true);
            Vector3 _position = BoxFierworks.transform.position;
            _position.x = MonoSingleton<MainObject>.Single.transform.position.x;
            BoxFierworks.transform.position = _position;

            MonoSingleton<SoundController>.Single.PlaySound(Sounds.WinBot, 0.5f);

            for (int i = 0; i < SpritesFon.Length; i++)
            {
                SpritesFon[i].DOColor(_closeColor, 0.35f);
            }
        }
        else
        {
            BoxToAnimation.transform.localScale = new Vector3(0.4f, 0.4f, 1f);

            for (int i = 0; i < SpritesFon.Length; i++)
            {
                SpritesFon[i].color = _closeColor;
            }
        }
    }
}
