/*
 * Slides a skin window in and out along x, blocking input through the shared event system while
 * each tween runs and fading other menu elements the opposite way. On start, a positive saved
 * new-skin count for this window is shown and the window opens by itself after 0.15 seconds.
 * Opening clears that count once the slide finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using KWCore;

public class SkinWindowOpen : MonoBehaviour
{
	[SerializeField] private Transform SkinWindow;
	[SerializeField] private CanvasGroup GroupSkinWindow;
	[SerializeField] private GameObject NewIndicator;
	[SerializeField] private Text TextIndicator;
	[SerializeField] private string SaveName;

	private float _startPos;

	/// <summary>
	/// True from the start of the opening slide to the start of the closing one.
	/// </summary>
	public bool IsOpen { get; private set; }

	private void Start()
	{
		// The resting x position: OpenSkin moves the window to this plus 350, and CloseSkin
		// returns it here.
		_startPos = SkinWindow.localPosition.x;
		if (NewIndicator != null) {
			if (PlayerPrefs.GetInt("NewSkins-" + SaveName) > 0) {
				TextIndicator.text = PlayerPrefs.GetInt("NewSkins-" + SaveName).ToString();
				Constant.EventSystem.SetActive(false);
				// Invoke calls the method by its name, so renaming OpenSkin breaks this delayed
				// open.
				Invoke("OpenSkin", 0.15f);
			}
		}
	}

	public void OpenSkin()
	{
		IsOpen = true;
		MonoSingleton<SoundController>.Single.PlaySound(Sounds.BackSound, 0.25f);
		Constant.EventSystem.SetActive(false);
		SkinWindow.transform.parent.gameObject.SetActive(true);
		// Input and the window's group come back only when the slide completes, so clicks during
		// the slide are ignored.
		SkinWindow.DOLocalMoveX(_startPos + 350f, 0.25f).OnComplete(() => {
			Constant.EventSystem.SetActive(true);
			PlayerPrefs.SetInt("NewSkins-" + SaveName, 0);
			if (NewIndicator != null) NewIndicator.SetActive(false);
			GroupSkinWindow.interactable = true;
			GroupSkinWindow.blocksRaycasts = true;
		});
		MonoSingleton<StarTextController>.Single.Hidden();
		MonoSingleton<LeftButtonAlpha>.Single.Hidden();
	}

	public void CloseSkin()
	{
		IsOpen = false;
		MonoSingleton<SoundController>.Single.PlaySound(Sounds.BackSound, 0.25f);
		Constant.EventSystem.SetActive(false);
		SkinWindow.DOLocalMoveX(_startPos, 0.2f).OnComplete(() => {
			Constant.EventSystem.SetActive(true);
			SkinWindow.transform.parent.gameObject.SetActive(false);
			GroupSkinWindow.interactable = false;
			GroupSkinWindow.blocksRaycasts = false;
		});
		MonoSingleton<StarTextController>.Single.Show();
		MonoSingleton<LeftButtonAlpha>.Single.Show();
	}
}
