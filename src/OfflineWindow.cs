using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The offline income. The time at which the game goes away is kept in PlayerPrefs; at the next
/// start, or on the return from the background, an absence of at least StartOfflineSecond pays
/// GetMining() for each whole minute away, counting no more than EndOfflineSecond, in a window
/// with a collect and an x2 button.
/// </summary>
public class OfflineWindow : MonoSingleton<OfflineWindow>
{
	private const string AwayTimeKey = "OfflineTime";

	[SerializeField]
	private GameObject Window;

	[SerializeField]
	private Text Score;

	[SerializeField]
	private CanvasGroup ToAlpha;

	[SerializeField]
	private Transform AnimateWindow;

	private long _income;

	private bool _rewardOn;

	public bool IsOpen => Window.activeSelf;

	private void Start()
	{
		Window.SetActive(false);
		ToAlpha.interactable = false;
		ToAlpha.alpha = 0f;
		CheckAway();
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			SaveAwayTime();
		}
		else
		{
			CheckAway();
		}
	}

	private void OnApplicationQuit()
	{
		SaveAwayTime();
	}

	private static void SaveAwayTime()
	{
		PlayerPrefs.SetString(AwayTimeKey, DateTime.UtcNow.ToBinary().ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads the saved time once, so that a reloaded scene does not pay the same absence again.
	/// </summary>
	private void CheckAway()
	{
		if (!PlayerPrefs.HasKey(AwayTimeKey))
		{
			return;
		}
		double seconds = (DateTime.UtcNow - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(AwayTimeKey)))).TotalSeconds;
		PlayerPrefs.DeleteKey(AwayTimeKey);
		if (seconds < OutsideParameters.StartOfflineSecond)
		{
			return;
		}
		long minutes = (long)(Math.Min(seconds, OutsideParameters.EndOfflineSecond) / 60);
		_income = (long)(MonoSingleton<UpgradeManager>.Single.GetMining() * minutes);
		if (_income > 0)
		{
			ShowWindow();
		}
	}

	private void ShowWindow()
	{
		long shown = _income;
		Constant.SetToK(ref shown, out var suffix);
		Score.text = "$ " + Extensions.GetThiusendString(shown, false) + suffix;
		Window.SetActive(true);
		AnimateWindow.localScale = new Vector3(0.85f, 0.85f, 1f);
		DOTween.Sequence().Append(AnimateWindow.DOScale(1.07f, 0.3f)).Append(AnimateWindow.DOScale(1f, 0.2f));
		ToAlpha.DOFade(1f, 0.25f).OnComplete(delegate
		{
			ToAlpha.interactable = true;
		});
		AdButtonController.Check(TypeWindow.OfflineWindow);
	}

	/// <summary>
	/// Pays the income, twice with x2; also handles VideoCompleted, whose bool argument arrives as x2.
	/// </summary>
	public void Collect(bool x2 = false)
	{
		if (_rewardOn)
		{
			_rewardOn = false;
			MonoSingleton<AdRewardController>.Single.VideoCompleted -= Collect;
		}
		SaveManager.SetMoney(x2 ? _income * 2 : _income);
		_income = 0L;
		MonoSingleton<UICounts>.Single.UpdateTotalScore(true);
		MonoSingleton<SoundController>.Single.PlaySound(Sounds.GetPrise);
		ToAlpha.interactable = false;
		ToAlpha.DOFade(0f, 0.25f).OnComplete(delegate
		{
			Window.SetActive(false);
		});
	}

	public void DoubleIncome()
	{
		if (_rewardOn)
		{
			_rewardOn = false;
			MonoSingleton<AdRewardController>.Single.VideoCompleted -= Collect;
		}
		if (MonoSingleton<AdRewardController>.Single.ShowRewardAd(ListRewardAds.double_while_away))
		{
			_rewardOn = true;
			MonoSingleton<AdRewardController>.Single.VideoCompleted += Collect;
		}
	}
}
