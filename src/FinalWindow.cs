/*
 * Shows the end-of-flight result panel and settles the run's money. ShowWindow computes a payout
 * from flight height, the wipe bonus, a game-over factor and the earnings upgrade. It shows that
 * payout in short form, animates the panel in, and sends statistics and analytics events. Restart
 * runs the same formula, adds Bonus, doubles the total when asked, keeps the old balance in
 * OldCounts, passes the payout to SaveManager.SetMoney and reloads MainScene. DoubleScore starts a
 * rewarded ad and, if it shows, hooks Restart to the ad's video-completed event, which then
 * supplies the x2 flag.
 */
using System.Collections.Specialized;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using KWCore;

public class FinalWindow : MonoSingleton<FinalWindow>
{
	[SerializeField]
	private Text Score;

	[SerializeField]
	private Text TextTitle;

	[SerializeField]
	public CanvasGroup ToAlpha;

	[SerializeField]
	private Transform AnimateWindow;

	[System.NonSerialized]
	public long Bonus;

	public static long OldCounts = -1L;

	private bool _rewardOn;

	public static bool Double;

	public long countForEvent = 0;

	/// <summary>
	/// Starts hidden, transparent and non-interactive, so the fade in ShowWindow starts from zero
	/// and the panel ignores clicks until it ends.
	/// </summary>
	private void Start()
	{
		base.gameObject.SetActive(value: false);
		ToAlpha.interactable = false;
		ToAlpha.alpha = 0f;
	}

	public void ShowWindow()
	{
		if (MonoSingleton<MainObject>.Single.Boom)
		{
			TextTitle.text = Umbrella.Instance.Localisation.GetLocalisedString("GameOver.Title");
		}
		// Example: current height 120 and old height 30, with ScoreX 2 and bonus earning 1.5, give
		// (150 × 2 × 1.5) = 450, cut to a whole number.
		long payout = (long)((MonoSingleton<MainObject>.Single.CurrentHeight + SaveManager.GetOldHeight()) * Constant.ScoreX * WipeController.GetBonusEarning);
		if (MonoSingleton<MainObject>.Single.Boom)
		{
			payout = (long)(payout * OutsideParameters.EarningsAtGameOver);
		}
		// Treats the earnings upgrade as a percent bonus: with 25, a payout of 400 becomes 400 /
		// 100 × 125 = 500. Float division keeps the fraction until the cast.
		payout = (long)(payout / 100f * (100f + MonoSingleton<UpgradeManager>.Single.GetEarnings()));
		// SetToK takes its value by ref, so the text gets a copy and payout stays whole for the event;
		// Restart recomputes the payout from scratch.
		long shown = payout;
		Constant.SetToK(ref shown, out var suffix);
		Score.text = "$ " + Extensions.GetThiusendString(shown, false) + suffix;
		base.gameObject.SetActive(value: true);
		base.transform.localPosition = new Vector3(0f, 0f, -70f);
		RecordController.SetRecord(MonoSingleton<MainObject>.Single.CurrentHeight);
		if (MonoSingleton<MainObject>.Single.Boom)
		{
			MonoSingleton<AcelleratorManager>.Single.ShowCool(true);
		}
		// The panel starts at 0.85 scale, overshoots to 1.07 over 0.3 s, then settles to 1 over
		// 0.2 s. The 0.25 s fade enables interaction only once it is fully opaque.
		AnimateWindow.localScale = new Vector3(0.85f, 0.85f, 1f);
		DOTween.Sequence().Append(AnimateWindow.DOScale(1.07f, 0.3f)).Append(AnimateWindow.DOScale(1f, 0.2f));
		ToAlpha.DOFade(1f, 0.25f).OnComplete(delegate
		{
			ToAlpha.interactable = true;
		});
		// Holds the undoubled total reported as coins_collected. Restart clears it.
		countForEvent = payout + Bonus;
		
		AdButtonController.Check(TypeWindow.FinalWindow);
		// Re-checks the ad buttons whenever connectivity changes. Restart removes this handler
		// before the scene reloads.
		MonoSingleton<AdRewardController>.Single.InternetChanges += InternetCheck;
		StatisticController.SendEvent("End Fly", new string[]
		{
			"Height: " + (int)((MonoSingleton<MainObject>.Single.CurrentHeight + SaveManager.GetOldHeight()) * Constant.ScoreX * WipeController.GetBonusEarning)
		});
		float speed;
		MonoSingleton<UpgradeManager>.Single.GetSpeed(out speed, fullLevel: true);
		float fuel;
		MonoSingleton<UpgradeManager>.Single.GetFuel(out fuel, fullLevel: true);
		// The distance field leaves out the wipe bonus that the End Fly height includes. Speed is
		// sent as speed × 100 − 20, and fuel as fuel + 3.
		ListDictionary data = new ListDictionary
		{
			{ "ship_id", Constant.CurrentRocket },
			{ "world_id", Constant.CurrentPlanet },
			{ "distance", (int)((MonoSingleton<MainObject>.Single.CurrentHeight + SaveManager.GetOldHeight()) * Constant.ScoreX) },
			{
				"speed",
				(int)(speed * 100f - 20f)
			},
			{
				"fuel",
				(int)(fuel + 3f)
			},
			{
				"earnings",
				(int)MonoSingleton<UpgradeManager>.Single.GetEarnings()
			},
			{
				"offline",
				(int)MonoSingleton<UpgradeManager>.Single.GetMining()
			},
			{ "balance_before", SaveManager.GetMoney() },
			{ "coins_collected", countForEvent }
		};
		AnalyticEventsController.SendEvent("rocketsky_game_over_stats", data);
		MonoSingleton<AdRewardController>.Single.ShowInterstitialAd("ShowWinWindow");
	}

	private void InternetCheck(bool status)
	{
		AdButtonController.Check(TypeWindow.FinalWindow);
	}

	/// <summary>
	/// CancelInvoke stops any pending Invoke calls on this component. Dropping the VideoCompleted
	/// subscription here means one ad completion runs Restart only once.
	/// </summary>
	public void Restart(bool x2 = false)
	{
		countForEvent = 0L;
		CancelInvoke();
		Double = x2;
		if (_rewardOn)
		{
			_rewardOn = false;
			MonoSingleton<AdRewardController>.Single.VideoCompleted -= Restart;
		}
		long payout = (long)((MonoSingleton<MainObject>.Single.CurrentHeight + SaveManager.GetOldHeight()) * Constant.ScoreX * WipeController.GetBonusEarning);
		if (MonoSingleton<MainObject>.Single.Boom)
		{
			payout = (long)(payout * OutsideParameters.EarningsAtGameOver);
		}
		payout = (long)(payout / 100f * (100f + MonoSingleton<UpgradeManager>.Single.GetEarnings()));
		// Example: 500 plus a Bonus of 100 gives 600, and x2 turns it into 1200.
		payout += Bonus;
		payout = x2 ? payout * 2 : payout;
		// OldCounts is static, so the balance read before SetMoney survives the scene load.
		OldCounts = SaveManager.GetMoney();
		SaveManager.SetMoney(payout);
		MonoSingleton<AdRewardController>.Single.InternetChanges -= InternetCheck;
		SceneManager.LoadScene("MainScene");
	}

	public void DoubleScore()
	{
		// Removes any earlier subscription first, so repeated taps don't stack handlers. A new one
		// is added only when ShowRewardAd reports that the ad was shown.
		if (_rewardOn)
		{
			_rewardOn = false;
			MonoSingleton<AdRewardController>.Single.VideoCompleted -= Restart;
		}
		if (MonoSingleton<AdRewardController>.Single.ShowRewardAd(ListRewardAds.double_game_over) && !_rewardOn)
		{
			_rewardOn = true;
			MonoSingleton<AdRewardController>.Single.VideoCompleted += Restart;
		}
	}
}
