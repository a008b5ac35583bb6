/*
 * Picks the planet sprite for the current wipe and fades it almost fully out. Each time it becomes
 * visible, it enables the parallax layer and fades the sprite back in after one second.
 */
using DG.Tweening;
using UnityEngine;

public class PlanetVisible : MonoBehaviour
{
	[SerializeField]
	private PlanetBackgroundController Controller;

	[SerializeField]
	private SpriteRenderer ImagePlanet;

	[SerializeField]
	private Sprite[] Planets;

	private void Start()
	{
		if (SaveManager.GetCurrentWipe() < Planets.Length)
		{
			ImagePlanet.sprite = Planets[SaveManager.GetCurrentWipe()];
			ImagePlanet.DOFade(0.01f, 0.2f);
		}
		else
		{
			// Wipes past the end of the sprite array hide the image.
			ImagePlanet.gameObject.SetActive(value: false);
		}
	}

	private void OnBecameVisible()
	{
		Controller.OnVisible();
		DOTween.Sequence().AppendInterval(1f).Append(ImagePlanet.DOFade(1f, 0.2f));
	}

	private void OnBecameInvisible()
	{
	}
}
