/*
 * Keeps the in-game counters current. On wake it shows money and the stored record height, then
 * polls every 0.05 seconds, updating fuel and height only while the game reports it has started.
 * The fuel slider is fetched when launch begins. Returning from the final window animates money up
 * from its previous amount.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using KWCore;
using DG.Tweening;

public class UICounts : MonoSingleton<UICounts>
{
	[SerializeField] private Text _heightRocketText;
	[SerializeField] private Text _totalScoreText;
	[SerializeField] private Text RecordText;
	[SerializeField] public CanvasGroup StartMenu;

	[SerializeField] public CanvasGroup BarIndicator;

	private StringBuilder _heightText;
	private Slider _fuelRocketSlider;

	private UICounts()
	{
	}

	private void Awake()
	{
		SaveManager.AdaptiveOldSave();
		MonoSingleton<MainObject>.Single.LaunchBeganAction += LaunchBegun;
		UpdateTotalScore(false);
		RecordText.gameObject.SetActive(false);
		InvokeRepeating("UpdateCouts", 0f, 0.05f);
		_heightRocketText.text = Extensions.GetThiusendString(
			(int)((SaveManager.GetCurrentRecord() + SaveManager.GetOldHeight()) * Constant.ScoreX), true);
	}

	private void Start()
	{
		if (FinalWindow.OldCounts != -1) {
			long oldCount = FinalWindow.OldCounts;
			string k;
			oldCount.SetToK(out k);
			_totalScoreText.text = oldCount.GetThiusendString() + k;
			FinalWindow.OldCounts = -1;

			DOTween.Sequence()
				.AppendInterval(FinalWindow.Double ? 0.5f : 0.3f)
				.AppendCallback(() => { UpdateTotalScore(true); });
		}
	}

	private void LaunchBegun()
	{
		MonoSingleton<MainObject>.Single.LaunchBeganAction -= LaunchBegun;
		// UpdateFuelCount tweens this slider, so fuel polling relies on launch having set it.
		_fuelRocketSlider = RocketBarController.InitSingle.BarFuel;
	}

	public void UpdateCouts()
	{
		if (MonoSingleton<MainObject>.Single.isStart == true) {
			UpdateFuelCount();
			UpdateHeightCount();
		}
	}

	private void UpdateFuelCount()
	{
		// Fuel becomes a whole percent, truncated: 30 of 120 gives 30 / 1.2 = 25.
		_fuelRocketSlider.DOValue(
			(int)(MonoSingleton<MainObject>.Single.CurrentFuel / (MonoSingleton<MainObject>.Single.TotalFuel / 100f)),
			0.05f);
	}

	private void UpdateHeightCount()
	{
		var height = (int)((MonoSingleton<MainObject>.Single.CurrentHeight + SaveManager.GetOldHeight()) * Constant.ScoreX);
		_heightRocketText.text = height.GetThiusendString(true);
	}

	public void UpdateTotalScore(bool anim = false)
	{
		var oMoney = SaveManager.GetMoney();
		string scal;
		oMoney.SetToK(out scal);

		if (anim == true) {
			long oldscore;
			// The shown text is stripped of its scale suffix and hair spaces so it parses as the
			// starting number; a failed parse starts the count from 0.
			var shownText = _totalScoreText.text.Replace(Constant.toK, string.Empty);
			shownText = shownText.Replace("\u200A", string.Empty);
			long.TryParse(shownText, out oldscore);
			Extensions.ChangeNumberIncrease(_totalScoreText, oldscore, oMoney, 0.5f, scal, 15);
		} else {
			_totalScoreText.text = oMoney.GetThiusendString() + scal;
		}

	}

	public void SetRecordPoint(float score)
	{
		score += SaveManager.GetOldHeight();
		// Earnings act as a percent bonus: an earnings value of 20 gives 120 percent of the scaled
		// height, and the wipe bonus then multiplies that.
		long bonnus = (long)(score * Constant.ScoreX / 100f * (100f + MonoSingleton<UpgradeManager>.Single.GetEarnings()) *
		                WipeController.GetBonusEarning);

		bonnus = (long)((bonnus * OutsideParameters.EarningsAtNewRecord) * OutsideParameters.EarningsAtNewRecordMultiplier);
		// Dividing and then multiplying by 5 rounds down to a multiple of 5, so 1234 becomes 1230.
		// Anything at or below 0 becomes 5.
		bonnus /= 5;
		bonnus = 5 * bonnus;
		if (bonnus <= 0)
			bonnus = 5;
		MonoSingleton<FinalWindow>.Single.Bonus = bonnus;

		RecordText.gameObject.SetActive(true);
		string k;
		bonnus.SetToK(out k);
		RecordText.text = KWCore.Umbrella.Instance.Localisation.GetLocalisedString("ResultsScreen.NewBest") + " +$" + bonnus.GetThiusendString() + k;
	}

	public void ChangeUI()
	{
		// Input is cut at once, and the menu is deactivated only after its 0.35-second fade.
		StartMenu.interactable = false;
		StartMenu.blocksRaycasts = false;
		StartMenu.DOFade(0f, 0.35f).OnComplete(() => { StartMenu.gameObject.SetActive(false); });
	}

	public void HiddenEndUI()
	{
	}
}
