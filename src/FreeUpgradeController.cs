/*
 * Switches the price, free and off markers on the speed, fuel, earnings and offline upgrade
 * buttons. The choice depends on whether the upgrade reward ad is available. ChangeOffIcon sets
 * all four off images together. Each UpdateFreeIndicator method compares a count for its upgrade
 * against that upgrade's threshold in OutsideParameters.
 */
using UnityEngine;

public class FreeUpgradeController : MonoSingleton<FreeUpgradeController>
{
	[SerializeField]
	private GameObject BoxPriceSpeed;

	[SerializeField]
	private GameObject BoxFreeSpeed;

	[SerializeField]
	private GameObject OffImageSpeed;

	[Space(10f)]
	[SerializeField]
	private GameObject BoxPriceFuel;

	[SerializeField]
	private GameObject BoxFreeFuel;

	[SerializeField]
	private GameObject OffImageFuel;

	[Space(10f)]
	[SerializeField]
	private GameObject BoxPriceEarn;

	[SerializeField]
	private GameObject BoxFreeEarn;

	[SerializeField]
	private GameObject OffImageEarn;

	[Space(10f)]
	[SerializeField]
	private GameObject BoxPriceOffline;

	[SerializeField]
	private GameObject BoxFreeOffline;

	[SerializeField]
	private GameObject OffImageOffline;

	public void ChangeOffIcon()
	{
		// The off images show only while connected and the reward ad is unavailable. With no
		// connection they stay hidden.
		bool showOff = !MonoSingleton<AdRewardController>.Single.isAvailableReward(ListRewardAds.reward_upgrade) && AdRewardController.InternetConnection;
		OffImageSpeed.SetActive(showOff);
		OffImageFuel.SetActive(showOff);
		OffImageEarn.SetActive(showOff);
		OffImageOffline.SetActive(showOff);
	}

	/// <summary>
	/// Exactly one of the two boxes is active. The free box shows only when the ad is ready and the
	/// count reaches the threshold; otherwise the price box shows. Example: with threshold 3 and
	/// the ad ready, count 3 shows free and count 2 shows price.
	/// </summary>
	public void UpdateFreeIndicatorSpeed(int count)
	{
		bool rewardAvailable = MonoSingleton<AdRewardController>.Single.isAvailableReward(ListRewardAds.reward_upgrade);
		BoxPriceSpeed.SetActive((rewardAvailable ? (count < OutsideParameters.CountToFreeSpeed) : true));
		BoxFreeSpeed.SetActive(count >= OutsideParameters.CountToFreeSpeed && rewardAvailable);
	}

	/// <summary>
	/// Same rule as speed, using CountToFreeFuel; earnings and offline below follow it with their
	/// own thresholds.
	/// </summary>
	public void UpdateFreeIndicatorFuel(int count)
	{
		bool rewardAvailable = MonoSingleton<AdRewardController>.Single.isAvailableReward(ListRewardAds.reward_upgrade);
		BoxPriceFuel.SetActive((rewardAvailable ? (count < OutsideParameters.CountToFreeFuel) : true));
		BoxFreeFuel.SetActive(count >= OutsideParameters.CountToFreeFuel && rewardAvailable);
	}

	public void UpdateFreeIndicatorEarn(int count)
	{
		bool rewardAvailable = MonoSingleton<AdRewardController>.Single.isAvailableReward(ListRewardAds.reward_upgrade);
		BoxPriceEarn.SetActive((rewardAvailable ? (count < OutsideParameters.CountToFreeEarn) : true));
		BoxFreeEarn.SetActive(count >= OutsideParameters.CountToFreeEarn && rewardAvailable);
	}

	public void UpdateFreeIndicatorOffline(int count)
	{
		bool rewardAvailable = MonoSingleton<AdRewardController>.Single.isAvailableReward(ListRewardAds.reward_upgrade);
		BoxPriceOffline.SetActive((rewardAvailable ? (count < OutsideParameters.CountToFreeOffline) : true));
		BoxFreeOffline.SetActive(count >= OutsideParameters.CountToFreeOffline && rewardAvailable);
	}
}
