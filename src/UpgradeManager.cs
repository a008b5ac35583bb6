/*
 * Prices, displays and sells four upgrades (speed, fuel, earnings, offline income), reading levels
 * from SaveManager and tuning values from OutsideParameters. A button calls an On method. When
 * that upgrade's static free counter has reached its threshold, a rewarded ad is requested and its
 * VideoCompleted callback runs the matching Start method. Otherwise Start runs at once and
 * CheckPoint charges the price. Each attempt ends in ChangeActive, which repaints all four panels,
 * raises ChangeUpdate and refreshes the free indicators. Awake must come before Start: it caches
 * title colors and outlines, adapts old saves and fills the texts before Start's first
 * ChangeActive counts missed chances.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade identifiers passed with ChangeUpdate and to LearnUpgradeController; Offline is the
/// upgrade whose panel fields are named Mining.
/// </summary>
public enum ListUpgrade
{
    None,
    Speed,
    Fuel,
    Earn,
    Offline
}

/// <summary>
/// Singleton component holding serialized UI references; its event handlers attach in Start and
/// detach in LaunchBegun.
/// </summary>
public class UpgradeManager : MonoSingleton <UpgradeManager>
{
    /// <summary>
    /// Awake caches the starting colors and Outline components of the title texts; Level texts show
    /// current stats and CountUpgrade texts show the next price.
    /// </summary>
    [Space(20)][SerializeField] private Text LevelSpeedTitle;
    [SerializeField] private Text LevelFuelTitle;
    [SerializeField] private Text LevelEarningsTitle;
    [SerializeField] private Text LevelMiningTitle;
    [SerializeField] private Text LevelSpeed;
    [SerializeField] private Text LevelFuel;
    [SerializeField] private Text LevelEarnings;
    [SerializeField] private Text LevelMining;
    [SerializeField] private Text CountUpgradeSpeed;
    [SerializeField] private Text CountUpgradeFuel;
    [SerializeField] private Text CountUpgradeEarnings;
    [SerializeField] private Text CountUpgradeMining;

    /// <summary>
    /// OffFonSprite replaces a panel's background while that upgrade can be neither bought nor
    /// taken free.
    /// </summary>
    [Space(20)] [SerializeField] private Sprite OffFonSprite;
    [SerializeField] private Sprite SpeedFonSprite;
    [SerializeField] private Sprite FielFonSprite;
    [SerializeField] private Sprite EarningsFonSprite;
    [SerializeField] private Sprite MiningFonSprite;

    [Space(10)] [SerializeField] private Image FuelFonImage;
    [SerializeField] private Image SpeedFonImage;
    [SerializeField] private Image EarningsFonImage;
    [SerializeField] private Image MiningFonImage;
    
    /// <summary>
    /// Color for unavailable titles; the four colors below are read from the title texts in Awake
    /// so that ChangeActive can restore them.
    /// </summary>
    [SerializeField] private Color _offColorTitle;
    private Color _speedColorTitle;
    private Color _fuelColorTitle;
    private Color _earnColorTitle;
    private Color _offlineColorTitle;
    private Outline _outlineSpeedTitle;
    private Outline _outlineFuelTitle;
    private Outline _outlineEarningsTitle;
    private Outline _outlineMiningTitle;

    /// <summary>
    /// Raised through SafetyAction.SafeInvoke with MoneyOn or MoneyOff for each upgrade on every
    /// ChangeActive, and with Bay after a purchase.
    /// </summary>
    public event Action<ListStatArrow, ListUpgrade> ChangeUpdate;

    /// <summary>
    /// Missed-chance counters, static and so shared by all instances. Each starts at -1 and rises
    /// once per ChangeActive(isStart: true) that finds its upgrade unaffordable. It returns to 0
    /// after a purchase or when the upgrade is affordable. At OutsideParameters.CountToFree the
    /// next press is free behind a rewarded ad; with a threshold of 2, three unaffordable starts
    /// without a reset reach it.
    /// </summary>
    public static int CountFreeSpeed = -1;
    public static int CountFreeFuel = -1;
    public static int CountFreeEarn = -1;
    public static int CountFreeOffline = -1;

    /// <summary>
    /// Set by the first CheckFreeEvent that passes its checks, so offer events are sent at most
    /// once per instance.
    /// </summary>
    private bool _isAction;

    /// <summary>
    /// Colors and outlines are captured before any ChangeActive overwrites them. AdaptiveOldSave
    /// runs before UpdateText and RefreshUpgrade, so both read the adapted levels.
    /// </summary>
    private void Awake()
    {
        _speedColorTitle = LevelSpeedTitle.color;
        _fuelColorTitle = LevelFuelTitle.color;
        _earnColorTitle = LevelEarningsTitle.color;
        _offlineColorTitle = LevelMiningTitle.color;
        _outlineSpeedTitle = LevelSpeedTitle.gameObject.GetComponent<Outline>();
        _outlineFuelTitle = LevelFuelTitle.gameObject.GetComponent<Outline>();
        _outlineEarningsTitle = LevelEarningsTitle.gameObject.GetComponent<Outline>();
        _outlineMiningTitle = LevelMiningTitle.gameObject.GetComponent<Outline>();
        SaveManager.AdaptiveOldSave();
        UpdateText();
        MainObject.Single.RefreshUpgrade();
    }

    /// <summary>
    /// Runs the counting repaint once, then listens for connectivity changes until a launch begins.
    /// </summary>
    private void Start()
    {
        ChangeActive(isStart:true);
        AdRewardController.Single.InternetChanges += InternetCheck;
        MainObject.Single.LaunchBeganAction += LaunchBegun;
    }

    /// <summary>
    /// Removes both subscriptions, including its own, so it runs once and the panels ignore
    /// connectivity changes from the launch on.
    /// </summary>
    private void LaunchBegun()
    {
        AdRewardController.Single.InternetChanges -= InternetCheck;
        MainObject.Single.LaunchBeganAction -= LaunchBegun;
    }

    /// <summary>
    /// Writes the stat and price texts from full levels. Speed is multiplied by 100, lowered by 20
    /// and split into a thousands group and a zero-padded remainder: 12.345 gives 1214.5, then 1
    /// and 214, so the text reads "1 214 mph".
    /// </summary>
    private void UpdateText()
    {
        float speed;
        GetSpeed(out speed, true);
        speed = speed * 100 - 20;
        var stringBuilder = new StringBuilder();
        int firstNumber = (int)speed / 1000;
        stringBuilder.Append(firstNumber);
        speed -= firstNumber * 1000;
        stringBuilder.Append(" ");
        stringBuilder.Append(string.Format("{0:d3}",(int) speed));
        LevelSpeed.text = stringBuilder + " mph";
        string sp;
        long priceToSpeed = GetSpeedPrice();
        // SetToK takes the price by ref and returns a suffix through its out parameter; the suffix
        // is appended after the thousands-formatted number.
        Constant.SetToK(ref priceToSpeed, out sp);
        CountUpgradeSpeed.text = "$ " + priceToSpeed.GetThiusendString() + sp;
        
        float fuel;
        GetFuel(out fuel, true);
        // Fuel is shown 3 above the computed value and truncated to whole units.
        fuel += 3;
        LevelFuel.text = ((int)fuel).ToString() + " kgal";
        long priceToFuel = GetFuelPrice();
        Constant.SetToK(ref priceToFuel, out sp);
        CountUpgradeFuel.text = "$ " + priceToFuel.GetThiusendString() + sp;
      
        var earnings = GetEarnings();
        LevelEarnings.text =  "+" + earnings + "%";
        long priceToEarnings = GetEarningsPrice();
        Constant.SetToK(ref priceToEarnings, out sp);
        CountUpgradeEarnings.text = "$ " + priceToEarnings.GetThiusendString() + sp;

        // Offline income is truncated to whole dollars per minute.
        LevelMining.text = "+$" +((int)GetMining()) + "/min";
        long priceToMining = GetMiningPrice();
        Constant.SetToK(ref priceToMining, out sp);
        CountUpgradeMining.text = "$ " + priceToMining.GetThiusendString() + sp;
    }
    
    /// <summary>
    /// Charges the price if the balance covers it. Prices above Constant.toDel are first rounded
    /// down to a multiple of 100, as ChangeActive does, so such a price of 12,345 costs 12,300. On
    /// success the negated price goes to SetMoney, the total is redrawn and an interstitial is
    /// requested. On failure money is untouched.
    /// </summary>
    private bool CheckPoint(long price)
    {
        if (price > Constant.toDel)
            price = (price / 100) * 100;
        
        if (SaveManager.GetMoney() >= (price))
        {
            SaveManager.SetMoney(-price);
            UICounts.Single.UpdateTotalScore(false);
            AdRewardController.Single.ShowInterstitialAd("SuccessUpgrade");
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// At the free threshold the upgrade waits for a rewarded ad. The callback is attached only if
    /// ShowRewardAd returns true, and it receives apply, so nothing happens when the ad is not
    /// shown. Below the threshold the paid path runs at once.
    /// </summary>
    public void UpgradeSpeedOn()
    {
        if (CountFreeSpeed >= OutsideParameters.CountToFreeSpeed)
        {
            if (AdRewardController.Single.ShowRewardAd(ListRewardAds.reward_upgrade))
                AdRewardController.Single.VideoCompleted += UpgradeSpeedStart;
        }
        else
            UpgradeSpeedStart();
    }

    /// <summary>
    /// Shared end of the paid and ad paths. When apply is false it returns before ChangeActive, so
    /// nothing is charged or repainted.
    /// </summary>
    private void UpgradeSpeedStart(bool apply = true)
    {
        if (!apply)
            return; 
        var speedUpdate = SaveManager.GetSpeedUpdate();
        var priceSpeed = GetSpeedPrice();
        // Short-circuit: at the threshold CheckPoint is skipped, so a free upgrade charges
        // nothing. Otherwise CheckPoint charges, and the upgrade goes through only if affordable.
        bool upgraded = CountFreeSpeed >= OutsideParameters.CountToFreeSpeed ||
                      CheckPoint(priceSpeed);
        if (upgraded)
        {
            // Read before the counter reset below, which would otherwise hide that this purchase
            // was free. The tag marks the statistic event and sets the analytics cost to zero.
            string append = CountFreeSpeed >= OutsideParameters.CountToFreeSpeed ? " (FREE)" : string.Empty;
            CountFreeSpeed = 0;
            speedUpdate++;
            SaveManager.SetSpeedUpdate(speedUpdate);
            MainObject.Single.RefreshUpgrade();
            UpdateText();
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.Bay, ListUpgrade.Speed);
            SoundController.Single.PlaySound(Sounds.PurchaseSound);
            
            StatisticController.SendEvent("Upgrade Speed" + append, new string[] { "Level: " + speedUpdate });
            var param = new ListDictionary();
            // 0L keeps the boxed cost a long, the same type as the paid price.
            param.Add("cost", append.Length > 0 ? 0L : priceSpeed);
            param.Add("level", speedUpdate);
            AnalyticEventsController.SendEvent("upgrade_speed", param);
        }
        else
            SoundController.Single.PlaySound(Sounds.Unavail);
        
        // Runs after both success and failure, with isStart false so that no counter rises.
        ChangeActive(false);
    }
    
    /// <summary>
    /// Same ad-or-pay flow as UpgradeSpeedOn, for fuel.
    /// </summary>
    public void UpgradeFuelOn()
    {
        if (CountFreeFuel >= OutsideParameters.CountToFreeFuel)
        {
            if (AdRewardController.Single.ShowRewardAd(ListRewardAds.reward_upgrade))
                AdRewardController.Single.VideoCompleted += UpgradeFuelStart;
        }
        else
            UpgradeFuelStart();
    }
    
    /// <summary>
    /// Mirrors UpgradeSpeedStart for fuel; the same short-circuit skips CheckPoint when the upgrade
    /// is free.
    /// </summary>
    private void UpgradeFuelStart(bool apply = true)
    {
        if (!apply)
            return;
        var fuelUpdate = SaveManager.GetFuelUpdate();
        var priceFuel = GetFuelPrice();
        bool upgraded = CountFreeFuel >= OutsideParameters.CountToFreeFuel ||
                      CheckPoint(priceFuel);
        if (upgraded)
        {
            string append = CountFreeFuel >= OutsideParameters.CountToFreeFuel ? " (FREE)" : string.Empty;
            CountFreeFuel = 0;
            fuelUpdate++;
            SaveManager.SetFuelUpdate(fuelUpdate);
            MainObject.Single.RefreshUpgrade();
            UpdateText();
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.Bay, ListUpgrade.Fuel);
            SoundController.Single.PlaySound(Sounds.PurchaseSound);

            StatisticController.SendEvent("Upgrade Fuel" + append, new string[] { "Level: " + fuelUpdate });
            var param = new ListDictionary();
            param.Add("cost", append.Length > 0 ? 0L : priceFuel);
            param.Add("level", fuelUpdate);
            AnalyticEventsController.SendEvent("upgrade_fuel", param);
        }
        else
            SoundController.Single.PlaySound(Sounds.Unavail);
        ChangeActive(false);
    }
    
    /// <summary>
    /// Same ad-or-pay flow, for earnings.
    /// </summary>
    public void UpgradeEarningsOn()
    {
        if (CountFreeEarn >= OutsideParameters.CountToFreeEarn)
        {
            if (AdRewardController.Single.ShowRewardAd(ListRewardAds.reward_upgrade))
                AdRewardController.Single.VideoCompleted += UpgradeEarningsStart;
        }
        else
            UpgradeEarningsStart();
    }

    /// <summary>
    /// Mirrors UpgradeSpeedStart for earnings.
    /// </summary>
    private void UpgradeEarningsStart(bool apply = true)
    {
        if (!apply)
            return; 
        var earnUpdate = SaveManager.GetEarnUpdate();
        var priceEarn = GetEarningsPrice();
        bool upgraded = CountFreeEarn >= OutsideParameters.CountToFreeEarn ||
                      CheckPoint(priceEarn);
        if (upgraded)
        {
            string append = CountFreeEarn >= OutsideParameters.CountToFreeEarn ? " (FREE)" : string.Empty;
            CountFreeEarn = 0;
            earnUpdate++;
            SaveManager.SetEarnUpdate(earnUpdate);
            MainObject.Single.RefreshUpgrade();
            UpdateText();
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.Bay, ListUpgrade.Earn);
            SoundController.Single.PlaySound(Sounds.PurchaseSound);

            StatisticController.SendEvent("Upgrade Earnings" + append, new string[] { "Level: " + earnUpdate });
            var param = new ListDictionary();
            param.Add("cost", append.Length > 0 ? 0L : priceEarn);
            param.Add("level", earnUpdate);
            AnalyticEventsController.SendEvent("upgrade_earnings", param);
        }
        else
            SoundController.Single.PlaySound(Sounds.Unavail);
        ChangeActive(false);
    }

    /// <summary>
    /// Same ad-or-pay flow for the Offline upgrade, whose panel fields are named Mining.
    /// </summary>
    public void UpgradeMiningOn()
    {
        if (CountFreeOffline >= OutsideParameters.CountToFreeOffline)
        {
            if (AdRewardController.Single.ShowRewardAd(ListRewardAds.reward_upgrade))
                AdRewardController.Single.VideoCompleted += UpgradeOfflineStart;
        }
        else
            UpgradeOfflineStart();
    }
    
    /// <summary>
    /// Mirrors UpgradeSpeedStart; its events use the name Mining in one place and offline in the
    /// other.
    /// </summary>
    private void UpgradeOfflineStart(bool apply = true)
    {
        if (!apply)
            return; 
        var offlineUpdate = SaveManager.GetOfflineUpdate();
        var priceOffline = GetMiningPrice();
        bool upgraded = CountFreeOffline >= OutsideParameters.CountToFreeOffline ||
                      CheckPoint(priceOffline);
        if (upgraded)
        {
            string append = CountFreeOffline >= OutsideParameters.CountToFreeOffline ? " (FREE)" : string.Empty;
            CountFreeOffline = 0;
            offlineUpdate++;
            SaveManager.SetOfflineUpdate(offlineUpdate);
            MainObject.Single.RefreshUpgrade();
            UpdateText();
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.Bay, ListUpgrade.Offline);
            SoundController.Single.PlaySound(Sounds.PurchaseSound);
            
            StatisticController.SendEvent("Upgrade Mining" + append, new string[] { "Level: " + offlineUpdate });
            var param = new ListDictionary();
            param.Add("cost", append.Length > 0 ? 0L : priceOffline);
            param.Add("level", offlineUpdate);
            AnalyticEventsController.SendEvent("upgrade_offline", param);
        }
        else
            SoundController.Single.PlaySound(Sounds.Unavail);
        ChangeActive(false);
    }

    /// <summary>
    /// Repaints panels on a connectivity change without counting missed chances. showFree false
    /// switches the free indicators to their off icon.
    /// </summary>
    void InternetCheck(bool status)
    {
        ChangeActive(false, false);
    }
    
    /// <summary>
    /// Repaints the four panels in the order speed, fuel, earnings, offline, checking each against
    /// the one balance read at the top. With isStart, an unaffordable upgrade bumps its free
    /// counter, and a panel that lights calls LearnUpgradeController.IncrementCount. A panel lights
    /// if its rounded price is affordable, or if its counter is at the threshold and a reward ad is
    /// available.
    /// </summary>
    public void ChangeActive(bool isStart = false, bool showFree = true)
    {
        //скорость-1
        var money = SaveManager.GetMoney();
        var price = GetSpeedPrice();
        // This counting check uses the unrounded price, because the rounding happens only after
        // it.
        if (isStart && price > money)
            CountFreeSpeed++;
        
        // Same rounding as CheckPoint, so a lit panel matches what a press would charge.
        if (price > Constant.toDel)
            price = (price / 100) * 100;
        
        // The free route needs both the counter at its threshold and an available reward ad.
        if (price <= money ||
            (CountFreeSpeed >= OutsideParameters.CountToFreeSpeed && 
             AdRewardController.Single.isAvailableReward(ListRewardAds.reward_upgrade)))
        {
            SpeedFonImage.sprite = SpeedFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOn, ListUpgrade.Speed);
            if (isStart)
                LearnUpgradeController.IncrementCount(ListUpgrade.Speed);

            // Only an affordable price resets the counter; a panel lit only by the free route
            // keeps its count.
            if (price <= money)
                CountFreeSpeed = 0;
            
            LevelSpeedTitle.color = _speedColorTitle;
        }
        else
        {
            SpeedFonImage.sprite = OffFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOff, ListUpgrade.Speed);
            LevelSpeedTitle.color = _offColorTitle;
        }
        // The outline takes the title's current on or off color.
        _outlineSpeedTitle.effectColor = LevelSpeedTitle.color;
        
        // Топливо-2
        price = GetFuelPrice();
        if (isStart && price > money)
            CountFreeFuel++;
        
        if (price > Constant.toDel)
            price = (price / 100) * 100;
        
        if (price <= money || 
            (CountFreeFuel >= OutsideParameters.CountToFreeFuel && 
             AdRewardController.Single.isAvailableReward(ListRewardAds.reward_upgrade)))
        {
            FuelFonImage.sprite = FielFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOn, ListUpgrade.Fuel);
            if (isStart)
                LearnUpgradeController.IncrementCount(ListUpgrade.Fuel);
            
            if (price <= money)
                CountFreeFuel = 0;
            
            LevelFuelTitle.color = _fuelColorTitle;
        }
        else
        {
            FuelFonImage.sprite = OffFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOff, ListUpgrade.Fuel);
            LevelFuelTitle.color = _offColorTitle;
        }
        _outlineFuelTitle.effectColor = LevelFuelTitle.color;
        
        //заработок-3
        price = GetEarningsPrice();
        if (isStart && price > money)
            CountFreeEarn++;
        
        if (price > Constant.toDel)
            price = (price / 100) * 100;
        
        if (price <= money || 
            (CountFreeEarn >= OutsideParameters.CountToFreeEarn && 
             AdRewardController.Single.isAvailableReward(ListRewardAds.reward_upgrade)))
        {
            EarningsFonImage.sprite = EarningsFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOn, ListUpgrade.Earn);
            if (isStart)
                LearnUpgradeController.IncrementCount(ListUpgrade.Earn);
            
            if (price <= money)
                CountFreeEarn = 0;
            
            LevelEarningsTitle.color = _earnColorTitle;
        }
        else
        {
            EarningsFonImage.sprite = OffFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOff, ListUpgrade.Earn);
            LevelEarningsTitle.color = _offColorTitle;
        }
        _outlineEarningsTitle.effectColor = LevelEarningsTitle.color;
      
        //офлайн-4
        price = GetMiningPrice();
        if (isStart && price > money)
            CountFreeOffline++;
        
        if (price > Constant.toDel)
            price = (price / 100) * 100;

        if (price <= money || 
            (CountFreeOffline >= OutsideParameters.CountToFreeOffline && 
             AdRewardController.Single.isAvailableReward(ListRewardAds.reward_upgrade)))
        {
            MiningFonImage.sprite = MiningFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOn, ListUpgrade.Offline);
            if (isStart)
                LearnUpgradeController.IncrementCount(ListUpgrade.Offline);
            
            if (price <= money)
                CountFreeOffline = 0;
            
            LevelMiningTitle.color = _offlineColorTitle;
        }
        else
        {
            MiningFonImage.sprite = OffFonSprite;
            SafetyAction.SafeInvoke(ChangeUpdate, ListStatArrow.MoneyOff, ListUpgrade.Offline);
            LevelMiningTitle.color = _offColorTitle;
        }
        _outlineMiningTitle.effectColor = LevelMiningTitle.color;
        
        
        
        // When showFree is false, as InternetCheck passes, all indicators switch to the off icon
        // instead of showing counts.
        if (showFree)
        {
            FreeUpgradeController.Single.UpdateFreeIndicatorSpeed(CountFreeSpeed);
            FreeUpgradeController.Single.UpdateFreeIndicatorFuel(CountFreeFuel);
            FreeUpgradeController.Single.UpdateFreeIndicatorEarn(CountFreeEarn);
            FreeUpgradeController.Single.UpdateFreeIndicatorOffline(CountFreeOffline);
        }
        else 
            FreeUpgradeController.Single.ChangeOffIcon();
        // Called on every repaint, but it sends events at most once per instance.
        CheckFreeEvent();
    }

    /// <summary>
    /// With internet and an available reward ad, sends video_upgrade_offered for each upgrade at
    /// its free threshold. _isAction is set before the loop even when none qualify, so a counter
    /// that reaches its threshold later is not reported by this instance.
    /// </summary>
    private void CheckFreeEvent()
    {
        if (!_isAction && AdRewardController.InternetConnection &&
            AdRewardController.Single.isAvailableReward(ListRewardAds.reward_upgrade))
        {
            _isAction = true;
            for (int i = 0; i < 4; i++)
            {
                string nameUpgrade = string.Empty;
                bool isApply = false;
                // Index 0 to 3 picks speed, fuel, earnings, offline; the ids sent are speed, fuel,
                // earning and offline.
                switch (i)
                {
                    case 0:
                        isApply = CountFreeSpeed >= OutsideParameters.CountToFreeSpeed;
                        nameUpgrade = "speed";
                        break;
                    case 1:
                        isApply = CountFreeFuel >= OutsideParameters.CountToFreeFuel;
                        nameUpgrade = "fuel";
                        break;
                    case 2:
                        isApply = CountFreeEarn >= OutsideParameters.CountToFreeEarn;
                        nameUpgrade = "earning";
                        break;
                    case 3:
                        isApply = CountFreeOffline >= OutsideParameters.CountToFreeOffline;
                        nameUpgrade = "offline";
                        break;
                }
                if (isApply)
                {
                    var param = new ListDictionary();
                    param.Add("upgrade_id", nameUpgrade);
                    AnalyticEventsController.SendEvent("video_upgrade_offered", param);
                }
            }
        }
    }

    /// <summary>
    /// Price of the next level, with n = saved level + 1: 0.4 × (DefaultCostSpeed × n² − 10),
    /// truncated and raised to a multiple of 5. It is then scaled by MultiplierSpeed and
    /// Constant.ScoreX, truncating after each step.
    /// </summary>
    private long GetSpeedPrice()
    {
        float speedUpdate = SaveManager.GetSpeedUpdate();
        speedUpdate++;
        long priceSpeed = (long) (0.4f * (OutsideParameters.DefaultCostSpeed * (speedUpdate * speedUpdate) - 10f));
        var scale = priceSpeed / 5;
        // Adds 5 minus the remainder mod 5, so an exact multiple still gains 5. With
        // DefaultCostSpeed 100 and n 1, 36 becomes 40, while 40 would become 45.
        priceSpeed += 5 - (priceSpeed - 5 * scale);
        priceSpeed = (long) (priceSpeed * OutsideParameters.MultiplierSpeed);
        return (long) (priceSpeed * Constant.ScoreX); 
    }
    
    /// <summary>
    /// Same formula as GetSpeedPrice with factor 0.5 and the fuel parameters.
    /// </summary>
    private long GetFuelPrice()
    {
        float fuelUpdate = SaveManager.GetFuelUpdate();
        fuelUpdate++;
        long priceFuel = (long) (0.5f * (OutsideParameters.DefaultCostFuel * (fuelUpdate * fuelUpdate) - 10f));
        var scale = priceFuel / 5;
        priceFuel += 5 - (priceFuel - 5 * scale);
        priceFuel = (long) (priceFuel * OutsideParameters.MultiplierFuel);
        return (long) (priceFuel * Constant.ScoreX);
    } 
    
    /// <summary>
    /// Same formula with factor 0.3 and the earnings parameters.
    /// </summary>
    private long GetEarningsPrice()
    {
        float earnUpdate = SaveManager.GetEarnUpdate();
        earnUpdate++;
        long priceEarn = (long) (0.3f * (OutsideParameters.DefaultCostEarn * (earnUpdate * earnUpdate) - 10f));
        var scale = priceEarn / 5;
        priceEarn += 5 - (priceEarn - 5 * scale);
        priceEarn = (long) (priceEarn * OutsideParameters.MultiplierEarn);
        return (long) (priceEarn * Constant.ScoreX);
    } 
    
    /// <summary>
    /// Same formula with factor 0.2 and the offline parameters.
    /// </summary>
    private long GetMiningPrice()
    {
        float offlineUpdate = SaveManager.GetOfflineUpdate();
        offlineUpdate++;
        long priceOffline = (long) (0.2f * (OutsideParameters.DefaultCostOffline * (offlineUpdate * offlineUpdate) - 10f));
        var scale = priceOffline / 5;
        priceOffline += 5 - (priceOffline - 5 * scale);
        priceOffline = (long) (priceOffline * OutsideParameters.MultiplierOffline);
        return (long) (priceOffline * Constant.ScoreX);
    }

    /// <summary>
    /// Speed = (DefaultSpeed + IncreaseSpeed × level) × 3.4, where level is saved level + 1.
    /// Without fullLevel, level is lowered by GetOldSpeedUpdate minus 4 × GetCurrentWipe: saved 2,
    /// old 6 and wipe 1 give 3 − 2 = 1. UpdateText passes fullLevel true.
    /// </summary>
    public void GetSpeed(out float speed, bool fullLevel = false)
    {
        int levelUpdate = SaveManager.GetSpeedUpdate() + 1;
        if (!fullLevel)
            levelUpdate -= (SaveManager.GetOldSpeedUpdate() - 4 * SaveManager.GetCurrentWipe());
        speed = (OutsideParameters.DefaultSpeed + OutsideParameters.IncreaseSpeed * levelUpdate) * 3.4f;
    }
    
    /// <summary>
    /// Same as GetSpeed, using the fuel parameters and the old fuel level.
    /// </summary>
    public void GetFuel(out float fuel, bool fullLevel = false)
    {
        int levelUpdate = SaveManager.GetFuelUpdate() + 1;
        if (!fullLevel)
            levelUpdate -= (SaveManager.GetOldFuelUpdate() - 4 * SaveManager.GetCurrentWipe());
        fuel = (OutsideParameters.DefaultFuel + OutsideParameters.IncreaseFuel * levelUpdate) * 3.4f;
    } 
    
    /// <summary>
    /// Linear in the saved level with no +1, so level 0 yields DefaultEarn.
    /// </summary>
    public float GetEarnings()
    {
        int levelUpdate = SaveManager.GetEarnUpdate();
        return (OutsideParameters.DefaultEarn + OutsideParameters.IncreaseEarn * levelUpdate);
    } 
    
    /// <summary>
    /// Quadratic in saved level + 1 and scaled by Constant.ScoreX: level 2 gives (DefaultOffline +
    /// 9 × IncreaseOffline) × ScoreX.
    /// </summary>
    public float  GetMining()
    {
        int levelUpdate = SaveManager.GetOfflineUpdate() + 1;
        return (OutsideParameters.DefaultOffline + OutsideParameters.IncreaseOffline * (levelUpdate * levelUpdate)) *
               Constant.ScoreX;
    }

    /// <summary>
    /// Returns the overheat and cooldown rates straight from OutsideParameters; no upgrade level
    /// affects them.
    /// </summary>
    public void GetTemp(out float plus, out float minus)
    {
        plus = OutsideParameters.OverheatSpeed;
        minus = OutsideParameters.OverheatCooldownSpeed;
    }
}
