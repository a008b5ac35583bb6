using UnityEngine;

public class SkyScript : MonoBehaviour
{
    [SerializeField] private bool ToAlpha = true;

    [SerializeField] private SkyScript OtherSky;

    private SpriteRenderer[] _sprites;
    private Color _fadeColor;

    private static float _endPodition;

    private Vector3 _pos;
    public bool _enable = true;

    private void Start() 
    {
        _fadeColor = Color.white;
        _sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

        _endPodition = this.transform.localPosition.y > _endPodition ? this.transform.localPosition.y : _endPodition;
    }

    private void OnDestroy()
    {
        _endPodition = 0;
    }

    private void ChangeColor(float scaledValue)
    {
        float additionColor = ToAlpha ? 1.1f : 1.3f;
        _fadeColor.a = additionColor - (1f * scaledValue);

        if (scaledValue <= 0.99f)
        {
            for(int i = 0; i < _sprites.Length; i++)
            {
                _sprites[i].color = _fadeColor;
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void ChangePosition()
    {
        if (_endPodition > this.transform.localPosition.y && !_enable)
        {
            _enable = true;

            float process = (MonoSingleton<MainObject>.Single.CurrentHeight - 250f) / 
                (2450f + CameraManager.GetHeightConstant - 250f);

            _pos = this.transform.localPosition;
            _pos.y = _endPodition + 15f;
            _pos.y += process > 0 ? 9 * process : 0;
            _pos.x = Random.Range(-4, 5);

            this.transform.localPosition = _pos;

            ChangeColor(process);

            _endPodition = this.transform.localPosition.y;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Rocket") && _enable)
        {
            _enable = false;
            OtherSky.ChangePosition();
        }
    }
}
