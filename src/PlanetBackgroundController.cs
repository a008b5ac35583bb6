using UnityEngine;

public class PlanetBackgroundController : MonoBehaviour
{
	[SerializeField]
	private ParallaxLayer Layer;

	private void Start()
	{
		// The planet is placed at the next planet's height, 4000 lower. With no next planet it is
		// hidden.
		if (SkinPlanet.CurrentOpen + 1 < SkinPlanet.PercentHeight.Length)
		{
			int num = SkinPlanet.PercentHeight[SkinPlanet.CurrentOpen + 1];
			num -= 4000;
			Vector3 position = base.transform.position;
			position.y = num;
			base.transform.position = position;
			position = base.transform.position;
			// This equals num / yRatio minus the camera half-height. For example, 6000 with yRatio
			// 2 gives 3000 − size.
			position.y = (float)num / (Layer.yRatio * 100f) * 100f - Camera.main.orthographicSize;
			Layer.InitialPosition = position;
		}
		else
		{
			base.gameObject.SetActive(value: false);
		}
	}

	public void OnVisible()
	{
		Layer.Enable = true;
	}
}
