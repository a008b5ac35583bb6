using UnityEngine;

public class StarScript : MonoBehaviour
{
    [SerializeField] private StarScript OtherStar;

    [SerializeField] private SpriteRenderer Sprite;

    private Color _fadeColor;

    public bool _enable = true;

    private int heightConstant;

    private void Start()
    {
        heightConstant = CameraManager.GetHeightConstant;

        _fadeColor = Color.white;

        InvokeRepeating("ChangeColor", 0f, 0.1f);
    }

    private void ChangeColor()
    {
        float process = (MonoSingleton<MainObject>.Single.CurrentHeight - (2450f + heightConstant)) / 
                        (2520f + heightConstant - (2450f + heightConstant));

        process = process > 1 ? 1 : process;
        _fadeColor.a = process;
        Sprite.color = _fadeColor;
    }

    public void ChangePosition()
    {
        _enable = true;

        Vector3 _pos = this.transform.localPosition;
        _pos.y += 40;
        _pos.x = Random.Range(-4, 5);

        this.transform.localPosition = _pos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Rocket") && _enable)
        {
            OtherStar.ChangePosition();
            _enable = false;
        }
    }
}
