/*
 * Places a parallax planet at the height of the next planet to open, or hides it when there is
 * none. PlanetVisible calls OnVisible to enable the layer.
 */
using UnityEngine;

public class PlanetBackgroundController : MonoBehaviour
{
	[SerializeField]
	private ParallaxLayer Layer;

	private void Start()
	{
		// The next index must exist in PercentHeight. Example: a next height of 10000 puts the
		// object at y 6000.
		if (SkinPlanet.CurrentOpen + 1 < SkinPlanet.PercentHeight.Length)
		{
			int height = SkinPlanet.PercentHeight[SkinPlanet.CurrentOpen + 1];
			height -= 4000;
			Vector3 position = base.transform.position;
			position.y = height;
			base.transform.position = position;
			position = base.transform.position;
			// This equals height / yRatio minus the camera half-height. For example, 6000 with yRatio
			// 2 gives 3000 − size.
			position.y = height / (Layer.yRatio * 100f) * 100f - Camera.main.orthographicSize;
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
