/*
 * Shows a hint arrow on one upgrade button. Awake listens to UpgradeManager.ChangeUpdate when the
 * upgrade is not yet learned or its PlayerPrefs counter has reached the threshold; otherwise it
 * hides the arrow. MoneyOn shows the arrow and MoneyOff fades it. Bay marks the upgrade learned,
 * resets the counter and fades it.
 */
using DG.Tweening;
using UnityEngine;

public class LearnUpgradeController : MonoBehaviour
{
	[SerializeField]
	private ListUpgrade Type;

	[SerializeField]
	private CanvasGroup ToAlpha;

	private ListStatArrow _currentStat = ListStatArrow.None;

	private void Awake()
	{
		// Keys are built from the enum name; a missing key reads as 0, so a fresh install shows
		// the arrow. IncrementCount raises the counter read here.
		if (PlayerPrefs.GetInt("UpgradeLearn_" + Type) == 0 || PlayerPrefs.GetInt("CountToLabel" + Type) >= GetCount())
		{
			MonoSingleton<UpgradeManager>.Single.ChangeUpdate += UpdateArrow;
		}
		else
		{
			base.gameObject.SetActive(value: false);
		}
		ToAlpha.alpha = 0f;
	}

	private void UpdateArrow(ListStatArrow status, ListUpgrade type)
	{
		// Ignores other upgrades and repeats of the current status, so an ongoing fade is not
		// restarted.
		if (type != Type || status == _currentStat)
		{
			return;
		}
		_currentStat = status;
		switch (status)
		{
		case ListStatArrow.MoneyOn:
			OnArrow();
			break;
		case ListStatArrow.MoneyOff:
			OffArrow();
			break;
		case ListStatArrow.Bay:
			PlayerPrefs.SetInt("UpgradeLearn_" + Type, 1);
			PlayerPrefs.SetInt("CountToLabel" + Type, 0);
			OffArrow();
			break;
		}
	}

	private int GetCount()
	{
		return Type switch
		{
			ListUpgrade.Speed => OutsideParameters.CountToUpgradeLabelSpeed, 
			ListUpgrade.Fuel => OutsideParameters.CountToUpgradeLabelFuel, 
			ListUpgrade.Earn => OutsideParameters.CountToUpgradeLabelEarn, 
			ListUpgrade.Offline => OutsideParameters.CountToUpgradeLabelOffline, 
			_ => 999, 
		};
	}

	private void OnArrow()
	{
		base.gameObject.SetActive(value: true);
		ToAlpha.alpha = 1f;
	}

	private void OffArrow()
	{
		ToAlpha.DOFade(0f, 0.2f).OnComplete(delegate
		{
			base.gameObject.SetActive(value: false);
		});
		// Unsubscribing here means that after any fade-out the arrow stays hidden for the rest of
		// this scene.
		MonoSingleton<UpgradeManager>.Single.ChangeUpdate -= UpdateArrow;
	}

	public static void IncrementCount(ListUpgrade type)
	{
		int count = PlayerPrefs.GetInt("CountToLabel" + type);
		PlayerPrefs.SetInt("CountToLabel" + type, count + 1);
	}
}
