/*
 * Shared declarations used across the game: ad, popup and platform-plugin contracts, the callback
 * delegates their events use, and enums for achievements, camera, input, levels, preferences and
 * easing. Nothing here has logic; what matters is member order and explicit values, which fix the
 * integers behind each name wherever enums are cast, stored or compared. The Ease names are also
 * passed as text to iTween by Animator. PlistValue, ChannelInfo and AdManagerData are the only
 * data holders.
 */
using System;
using UnityEngine;

/// <summary>
/// Members take default values 0 to 57 in order, so each value is one less than the number in its
/// name: Achievement01 is 0 and Achievement58 is 57.
/// </summary>
public enum AchievementName
{
    Achievement01,
    Achievement02,
    Achievement03,
    Achievement04,
    Achievement05,
    Achievement06,
    Achievement07,
    Achievement08,
    Achievement09,
    Achievement10,
    Achievement11,
    Achievement12,
    Achievement13,
    Achievement14,
    Achievement15,
    Achievement16,
    Achievement17,
    Achievement18,
    Achievement19,
    Achievement20,
    Achievement21,
    Achievement22,
    Achievement23,
    Achievement24,
    Achievement25,
    Achievement26,
    Achievement27,
    Achievement28,
    Achievement29,
    Achievement30,
    Achievement31,
    Achievement32,
    Achievement33,
    Achievement34,
    Achievement35,
    Achievement36,
    Achievement37,
    Achievement38,
    Achievement39,
    Achievement40,
    Achievement41,
    Achievement42,
    Achievement43,
    Achievement44,
    Achievement45,
    Achievement46,
    Achievement47,
    Achievement48,
    Achievement49,
    Achievement50,
    Achievement51,
    Achievement52,
    Achievement53,
    Achievement54,
    Achievement55,
    Achievement56,
    Achievement57,
    Achievement58}

;
/// <summary>
/// Parameterless callback used by most events in the ad and plugin interfaces below; the sibling
/// delegates carry one int, one string or two strings.
/// </summary>
public delegate void AdAction();
public delegate void AdActionDoubleString(string value1, string value2);

public delegate void AdActionInt(int value);

public delegate void AdActionString(string value);

/// <summary>
/// fullscreen is 0 and small 1; IAdsProvider.GetAdTypes and ShowAd(AdType) use these.
/// </summary>
public enum AdType
{
    fullscreen,
    small
}

public enum AdVariant
{
    standard,
    background,
    main_menu
}

public enum Alignment
{
    Horizontal,
    Vertical
}

/// <summary>
/// Six banner anchors, 0 to 5, starting at bottom_left; IAdsProvider.ShowBanner takes one.
/// </summary>
public enum BannerPosition
{
    bottom_left,
    bottom_center,
    bottom_right,
    up_left,
    up_center,
    up_right
}
;

public delegate void BubbleAction(BubbleAd bubble);

public enum BubbleCorner
{
    left_top,
    left_bottom,
    right_top,
    right_bottom
}
;

/// <summary>
/// Camera targets, 0 to 6, starting at Cabin.
/// </summary>
public enum CameraTarget
{
    Cabin,
    Trailer,
    SensorCenter,
    SensorFront,
    SensorBack,
    SensorLeft,
    SensorRight
}
;

public enum CameraType
{
    Outside,
    Cabin
}

/// <summary>
/// Takes an Achievement and a StatisticsManager.Statistics and returns a bool.
/// </summary>
public delegate bool CompletionCheckDelegate(Achievement achievement, StatisticsManager.Statistics stats);

/// <summary>
/// Values of +1 and -1 let a direction be used as a sign: (int)Direction.Decreasing * 5 is -5.
/// </summary>
public enum Direction
{
    Increasing = 1,
    Decreasing = -1,
}

/// <summary>
/// Animator passes ease.ToString() as iTween's easetype, so renaming a member changes the string
/// sent. Linear is 0, the ten families of four variants take 1 to 40, and none is 41.
/// </summary>
public enum Ease
{
    Linear,
    EaseInQuad,
    EaseOutQuad,
    EaseInOutQuad,
    EaseOutInQuad,
    EaseInCubic,
    EaseOutCubic,
    EaseInOutCubic,
    EaseOutInCubic,
    EaseInQuart,
    EaseOutQuart,
    EaseInOutQuart,
    EaseOutInQuart,
    EaseInQuint,
    EaseOutQuint,
    EaseInOutQuint,
    EaseOutInQuint,
    EaseInSine,
    EaseOutSine,
    EaseInOutSine,
    EaseOutInSine,
    EaseInExpo,
    EaseOutExpo,
    EaseInOutExpo,
    EaseOutInExpo,
    EaseInCirc,
    EaseOutCirc,
    EaseInOutCirc,
    EaseOutInCirc,
    EaseInElastic,
    EaseOutElastic,
    EaseInOutElastic,
    EaseOutInElastic,
    EaseInBack,
    EaseOutBack,
    EaseInOutBack,
    EaseOutInBack,
    EaseInBounce,
    EaseOutBounce,
    EaseInOutBounce,
    EaseOutInBounce,
    none
}

/// <summary>
/// Disabled is -1, so Idle is 0 and the default value; FingerDown, Ended and FingerMove follow as
/// 1, 2 and 3.
/// </summary>
[Serializable]
public enum FingerState
{
    Disabled = -1,
    Idle,
    FingerDown,
    Ended,
    FingerMove
}

/// <summary>
/// Normal 0, Kids 1, Fun 2, Baby 3 by declaration order.
/// </summary>
public enum GameDifficulty
{
    Normal,
    Kids,
    Fun,
    Baby
}

/// <summary>
/// Explicit, non-contiguous values (44 to 47 and 120 to 123); casting any other int to GameMode
/// gives a value with no name.
/// </summary>
public enum GameMode
{
    Marina1 = 44,
    Marina2 = 45,
    Marina3 = 46,
    Marina4 = 47,
    Sandbox = 120,
    Sandbox2 = 121,
    Sandbox3 = 122,
    Sandbox4 = 123,
}

/// <summary>
/// Explicit values pin Finished to 0 and Crashed to 1 regardless of member order.
/// </summary>
public enum GameResult
{
    Finished = 0,
    Crashed = 1
}

public delegate void HoldButtonHandler();
/// <summary>
/// Custom ad contract: Prepare, HavePrepared and Show, each with and without a location string,
/// plus events for prepare and show outcomes; the prepare events carry a string.
/// </summary>
public interface ICustomAdsProvider
{
    event AdActionString CompletePrepareCustomAdEvent;

    event AdActionString FailPrepareCustomAdEvent;

    event AdAction CompleteShowCustomAdEvent;

    event AdAction FailShowCustomAdEvent;

    bool PrepareCustomAd();

    bool HavePreparedCustomAd();

    bool ShowCustomAd();

    bool PrepareCustomAd(string location);

    bool HavePreparedCustomAd(string location);

    bool ShowCustomAd(string location);
}
/// <summary>
/// Generic ad provider contract: initialize with ids (optionally under a parent Transform), show
/// ads of a given AdType, more games and banners, and report outcomes through AdAction events.
/// </summary>
public interface IAdsProvider
{
    event AdAction FalseBackFromBackgroundEvent;

    event AdAction AdFailEvent;

    event AdAction EndOfAdEvent;

    event AdAction EndOfMoreGamesEvent;

    event AdAction BannerHideEvent;

    event AdAction BannerIsNotShownEvent;

    /// <summary>
    /// The cached, ad-showing and banner-showing flags are get-only; only IsProviderEnable can also
    /// be set.
    /// </summary>
    bool IsCached { get; }

    bool IsAdShowed { get; }

    bool IsBannerShowed { get; }

    bool IsProviderEnable { get; set; }

    void Initialize(Transform parent, string[] ids);

    void Initialize(string[] ids);

    AdType[] GetAdTypes();

    bool ShowAd();

    bool ShowAd(AdType type);

    bool ShowMoreGames();

    bool ShowBanner(BannerPosition bannerPosition);

    bool HideBanner();
}

public interface IAnimation
{
    void Play();
}

/// <summary>
/// An in-game ad with explicit start and end; WasFinishedEvent reports completion and InProgress
/// tells whether one is running.
/// </summary>
public interface IInteractiveAd
{
    event AdAction WasFinishedEvent;

    bool InProgress { get; }

    void Init(Transform parent);

    bool StartAd();

    void EndAd();
}

/// <summary>
/// Maps a parameter t to a value; the Interpolation enum below names curve shapes.
/// </summary>
public interface IInterpolation
{
    float Calculate(float t);
}

public interface ILocationAdsProvider
{
    bool ShowAdWithLocation(string location);

    bool ShowMoreGamesWithLocation(string location);
}

public enum IOSDeviceType
{
    iphone5,
    iphone4,
    iphone3,
    ipad,
    ipad3
}

/// <summary>
/// Contract for the native platform layer: ads, banners, leaderboards, achievements, in-app
/// purchases, popups, prompts, mail and remote config. Results come back through the events above
/// rather than return values for most calls.
/// </summary>
public interface IPlatformPluginManager
{
    event AdAction DisableAllTouchesEvent;

    event AdAction EnableAllTouchesEvent;

    event AdActionString GetWorldRankSucesfullEvent;

    event AdAction GetWorldRankFailEvent;

    event AdAction BackFromBackgroundEvent;

    event AdAction PluginManagerIsReadyEvent;

    event AdActionString PurchaseSucesfullEvent;

    event AdActionString PurchaseFailEvent;

    event AdAction RestoreInappsSuccessfullEvent;

    event AdAction RestoreInappsFailEvent;

    event AdAction InitInappsSuccessfullEvent;

    event AdActionString PopupButtonClickEvent;

    event AdAction PopupCancelledEvent;

    event AdActionString PromptWithOneFieldFinishedEvent;

    event AdActionDoubleString PromptWithTwoFieldFinishedEvent;

    event AdAction PromptCancelledEvent;

    event AdAction UpdatePopupFinnishedEvent;

    event AdAction PropellerFailEvent;

    event AdAction PropellerEndGUIEvent;

    event AdAction PropellerStartMatchEvent;

    event AdActionInt PropellerUpdateChallengeCountEvent;

    System.Collections.Generic.Dictionary<string, string> RemoteParameters { get; }

    System.Collections.Generic.Dictionary<string, string> LocalParameters { get; }

    bool IsPluginManagerReady { get; }

    void Initialize();

    void IsInitialized();

    void ShowAdIfPossible(bool rateIsAppAvaileable);

    void ShowAdWithVariant(string adVariant);

    void ShowBanner(BannerParameters bannerParameters);

    void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters);

    void HideBanner();

    bool ShowInteractiveAd();

    void ShowInteractiveAdWithVariant(string variant);

    void HideInteractiveAd();

    void BlockAllAds();

    void UnlockAllAds();

    void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);

    void ShowLeaderboards(LeaderboardTimeScope timeScope);

    bool IsAchievementReached(string achievementId);

    void ReportAchievement(string achevemenetId, float percent);

    void ResetAchievements();

    void ShowAchievements();

    void ReportScore(int score, string leaderboardId);

    void GetWorldRank(string leaderboard);

    string GetGameCenterPlayerName();

    void InitInapps(string[] keys);

    void BuyInapp(string key);

    bool IsInappBought(string key);

    bool IsInappLock(string key);

    void RestoreInapps();

    void DisplayAppInStore(string appId);

    void ShowMoreGames();

    void ShowPopup(string title, string message, string[] buttons);

    void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);

    void ShowUpdatePopup();

    bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML);

    bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);

    /// <summary>
    /// Returns the price text for an in-app key and gives the currency symbol through the out
    /// parameter; getFormattedPrice selects the returned form.
    /// </summary>
    string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol);

    string GetAppLink();

    bool ShowValvitixPrompt(bool now);

    bool LaunchPropeller();

    bool LaunchPropellerAferMatch(int score);

    void GetChallengeCounts();

    void RefreshConfig();
    /// <summary>
    /// Overload of RefreshConfig that takes a config URL.
    /// </summary>
    void RefreshConfig(string configUrl);

    bool IsInReview();

    void UnlockInapp(string key);
}

public interface IPopupWithIcon
{
    event AdActionString ClickButtonEvent;

    bool IsAppInstalled(string appId);

    void Initialize(Transform parent, string[] apps);

    void ShowPopup(string appId, string title, string message, string[] buttons);
}

/// <summary>
/// Linear 0, SCurve 1, Square 2, SquareRoot 3.
/// </summary>
public enum Interpolation
{
    Linear,
    SCurve,
    Square,
    SquareRoot
}

public enum LeaderboardTimeScope
{
    all,
    today,
    week
};
public enum LevelElementCategory
{
    None,

    Construction,

    Military,

    Desert,

    Universal,

    Buildings,

    ShoppingMall,

    City,

    Docks,

    AirPort,

    ExtremeCrates,

    ExtremeStreet,

    Arab,

    RoadSigns,

    Venice,

    Drift,

    Roof,

    DrivingTest,

    AircraftCarrier,

    CityEnvironment,

    IslandCargo,

    IslandNavy,

    IslandMarina,

    UniversalBoats,
}

/// <summary>
/// Completed is an alias of Gold (both 2), so comparisons treat them alike and a switch cannot list
/// both as cases.
/// </summary>
public enum LevelState
{
    Locked,

    Unlocked,

    Gold,

    Completed = Gold
}

/// <summary>
/// Warning is 0, so default(MessageIcon) is Warning, not None.
/// </summary>
public enum MessageIcon
{
    Warning,

    None,

    thumbsUp
}

public enum MessageType
{
    start_plugin_manager,

    show_ad,

    show_banner,

    hide_banner,

    show_more_games
}

public delegate void MultiTouchDelegate(ObserverMultiTouch touch);

public delegate void MultiTouchDispatchDelegate();

public delegate void ObserverColliderTouchEventHandler(ObserverTouch touch);

/// <summary>
/// Four sides, 0 to 3, then none as 4.
/// </summary>
public enum OffscreenPlacement
{
    Top,
    Right,
    Bottom,
    Left,
    none
}

public enum PMResourceType
{
    bubbles,
    Texture,
    TextAsset
}

/// <summary>
/// One struct for every plist value: type says which kind it is, with bValue, sValue, array or dict
/// holding the data; dict is typed as object.
/// </summary>
public struct PlistValue
{
    public PlistValueType type;

    public bool bValue;

    public string sValue;

    public PlistValue[] array;

    public object dict;
}

public enum PlistValueType
{
    dict_value,

    array_vaule,

    number_value,

    boolean_vaule,

    string_vaule,

    date_value,

    data_value
}

public delegate void PluginManagerAction();

public delegate void PluginManagerActionInt(int value);

public delegate void PluginManagerActionString(string value);

/// <summary>
/// Values follow declaration order from Default 0; adding members at the end keeps existing values
/// unchanged.
/// </summary>
public enum PrefNames
{
    Default,
    CameraPosition,
    GridSize,
    SteeringSensitivity,
    LevelName,
    Sound,
    Music,
    CameraYaw,
    CameraPitch,
    CameraHeight,
    CameraDistance,
    PreviousLoadedLevel,
    LastCarSettingsName,
    AllLevelUnlockedThisVersion
}

public enum PrefNamesEditor
{
    GameSettings = 0
}

/// <summary>
/// Same rule as PrefNames: values run from Default 0 in declaration order, so new members belong at
/// the end.
/// </summary>
public enum PrefNamesInt
{
    Default,
    GameMode,
    GameDifficulty,
    PenalizeCollisions,
    GearBoxState,
    ManualGearBox,
    CameraSetting,
    CarType,
    CameraType,
    WasHelpOpened,
    DisableAds,
    RunsCount,
    DoneVIP,
    AutoLoadCarSettings,
    StarCount,
    CrashCountSincePopup,
    CrashCountSinceAd,
    RetryCountSinceModePopup,
    WasPromptDisplayed,
    WasCrossPromoDisplayed,
    SteeringHand,
    SteeringType
}


/// <summary>
/// Powers of two combine as a bit set: Front | Left is 10, and a mask test such as (p &amp;
/// RelativePosition.Left) != 0 checks one side.
/// </summary>
[Flags]
public enum RelativePosition
{
    Back = 1,
    Front = 2,
    Right = 4,
    Left = 8,
    Center = 16,
    Free = 32
}

public delegate void ResourceLoaded(PMResourceType type, string tag);
/// <summary>
/// A short type code paired with an unsigned 64-bit size.
/// </summary>
public struct ChannelInfo
{
    public short type;
    public ulong size;
}

/// <summary>
/// Lists the same five vehicle items that carry star requirements in IAPStoreData.
/// </summary>
public static class AdManagerData
{
    /// <summary>
    /// Items whose purchase locks ads.
    /// </summary>
    public static IAP.IAPItemID[] adLockingIAP = { IAP.IAPItemID.VehicleUaz, IAP.IAPItemID.VehicleZil131, IAP.IAPItemID.VehicleZiu682, IAP.IAPItemID.VehicleDodge, IAP.IAPItemID.VehicleZil130 };
}
