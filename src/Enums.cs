/// <summary>
/// Shared enums for leaderboards, swipe and tap controls, rewarded-ad placements, sounds, haptics,
/// window kinds, stat-arrow states, shop items and game-service results. UpgradeManager raises
/// ChangeUpdate with ListStatArrow: MoneyOn or MoneyOff when it repaints a panel, and Bay after a
/// purchase.
/// </summary>
public enum LeaderboardNames
{
    HeightTable,
    EarnPerFlight
}
public enum ControlAction
{
    upSwipe,
    downSwipe,
    rightSwipe,
    leftSwipe,
    tap
}

public enum ListRewardAds
{
    double_game_over,
    double_while_away,
    reward_upgrade
}

public enum Sounds
{
    BoomRocket,
    NewRecord,
    WinBot,
    PurchaseSound,
    Unavail,
    FinalWindow,
    Button,
    GetPrise,
    BackSound,
    SteamSound
}

public enum HapticList
{
    NotificationSuccess,
    NotificationWarning,
    NotificationError,
    ImpactLight,
    ImpactMedium,
    ImpactHeavy,
    Selection
}

public enum TypeWindow
{
    FinalWindow,
    OfflineWindow
}

public enum ListStatArrow
{
    MoneyOn,
    MoneyOff,
    Bay,
    None
}

public enum ShopType
{
    isAds,
}

public enum GameServicesError
{
    NotLoggedIn,
    Success,
    AchievementSubmitFailed,
    AchievementAlreadySubmitted,
    ScoreSubmitFailed
}
