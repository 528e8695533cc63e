using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Android implementation of PlatformPluginManager: ads through AndroidRevmobProvider, game services,
/// billing and native dialogs through the Android providers.
/// </summary>
public class AndroidPluginManager : PlatformPluginManager
{
	#region Variables

	/// <summary>
	/// Ids of each ad provider, filled by InitProviders; the native providers are made by Start.
	/// </summary>
	protected Dictionary<string, string[]> providerKey;
	protected AndroidEtceteraProvider etcetera;
	protected AndroidGPSProvider gameCenter;
	protected AndroidIABProvider storeKit;

	
	/// <summary>
	/// Ad semafor
	/// </summary>
	protected Semafor backgroundSemafor;

	/// <summary>
	/// One RevMob ad serves fullscreens, more games and banners.
	/// </summary>
	protected Ad actualAd;
	protected Ad actualMoreGames;
	protected Ad actualBanner;
	
	#endregion
	
	#region CONSTRUCTOR
	
	/// <summary>
	/// Initializes a new instance of the <see cref="AndroidPluginManager" /> class.
	/// </summary>
	public AndroidPluginManager ()
	{
		// The early return only leaves the constructor. The object is still created when a shared
		// manager already exists, and nothing below it runs either way.
		if (PluginManager.sharedManager != null) return;

	}
	
	#endregion
	
	#region HANDLERS	
	
	/// <summary>
	/// Monos the start. Initialize runs it before the first frame, so its calls find the native
	/// providers made; the engine's own call then finds them there.
	/// </summary>
	void Start() 
	{
		if(etcetera != null)
			return;
		etcetera = (new GameObject("[AndroidEtceteraProvider]")).AddComponent<AndroidEtceteraProvider>();
		gameCenter = (new GameObject("[AndroidGPSProvider]")).AddComponent<AndroidGPSProvider>();
		storeKit = (new GameObject("[AndroidIABProvider]")).AddComponent<AndroidIABProvider>();

		gameCenter.GetWorldRankSucesfullEvent += OnGetWorldRankSucesfull;
		gameCenter.GetWorldRankFailEvent += OnGetWorldRankFail;
		gameCenter.LeaderBoardsShoewedEvent += BlockSemafor;
		gameCenter.LeaderBoardsClosedEvent += RestoreSemafor;

		storeKit.InitSuccessfullEvent += OnInitInappsSuccessfull;
		storeKit.BuySuccessfullEvent += OnPurchaseSucesfull;
		storeKit.BuyFailEvent += OnPurchaseFail;
		storeKit.RestoreSuccessfullEvent += UnlockInapp;
		storeKit.RestoreFinishedEvent += OnRestoreInappsSuccesssfull;

		etcetera.ShowedEvent += BlockSemafor;
		etcetera.HidedEvent += RestoreSemafor;
		etcetera.PopupButtonClickEvent += OnPopupClick;
		etcetera.PromptWithOneFieldFinishedEvent += OnPomptFinished;
		etcetera.PromptWithTwoFieldFinishedEvent += OnPomptFinished;
		etcetera.PromptCancelledEvent += OnPomptCancelled;
		etcetera.UpdatePopupFinnishedEvent += OnUpdatePopupFinnished;
		etcetera.GetChallengeCountsEvent += delegate(int pendingChallenges, int returnedChallenges, int issuedChallenges)
		{
			OnPropellerUpdateChallengeCount(pendingChallenges);
		};

		gameCenter.Initialize(transform);
		etcetera.Initialize(transform);
		storeKit.transform.parent = transform;
	}
	
	/// <summary>
	/// Monos the update.
	/// </summary>
	void Update()
	{

	}		
	
	#endregion
	
	#region INITIALIZATION
	
	/// <summary>
	/// Initialize plugin manager
	/// </summary>
	public override void Initialize()
	{
		Start();
		InitProviders();
		InitPlist();
		base.Initialize();
	}


	
	#endregion
		
	#region GAMECENTER
	
	/// <summary>
	/// Show leaderboard in default scope
	/// </summary>

	public override void ShowLeaderboard (string leaderboardId, LeaderboardTimeScope timeScope)
	{
		gameCenter.ShowLeaderboard(leaderboardId, timeScope);
	}


	/// <summary>
	/// Takes only the time scope and no leaderboard id, unlike ShowLeaderboard above.
	/// </summary>
	public override void ShowLeaderboards(LeaderboardTimeScope  timeScope)
	{
		gameCenter.ShowLeaderboards(timeScope);
	}

	/// <summary>
	/// Submit progress for achievement with percents of completeness
	/// </summary>
	/// <param name='achievementId'>
	/// Achievement identifier.
	/// </param>
	/// <param name='percent'>
	/// Completeness in percents
	/// </param>
	public override void ReportAchievement (string achievementId, float percent)
	{
		gameCenter.ReportAchievement(achievementId, percent);
	}
	
	/// <summary>
	/// Reset all achievements.
	/// </summary>
	public override void ResetAchievements()
	{
		gameCenter.ResetAchievements();
	}
	
	/// <summary>
	/// Show standard achievements dialog
	/// </summary>
	public override void ShowAchievements ()
	{
		gameCenter.ShowAchievements();
	}
	
	/// <summary>
	/// Reports the score of player.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	/// <param name='leaderboardId'>
	/// Leaderboard identifier.
	/// </param>
	public override void ReportScore (int score, string leaderboardId)
	{
		gameCenter.ReportScore(score, leaderboardId);
	}
	
	/// <summary>
	/// get world rank and score of player
	/// </summary>
	/// <param name='leaderboard'>
	/// Leaderboard id.
	/// </param>
	public override void GetWorldRank (string leaderboard)
	{
		gameCenter.GetWorldRank(leaderboard);
	}

	public override bool IsSocialGamingSignedIn()
	{
		return gameCenter.IsSignedIn;
	}

	public override string GetGameCenterPlayerName()
	{
		return gameCenter.PlayerName;
	}
	
	#endregion
	
	#region STOREKIT
	
	/// <summary>
	/// Init list of in-app with specified identifiers
	/// </summary>
	/// <param name='keys'>
	/// Array of in-app identifiers
	/// </param>
	public override void InitInapps (string[] keys)
	{
		storeKit.InitInapps(keys);
	}
	
	
	/// <summary>
	/// Perform buy action of in-app with specified identifier
	/// </summary>
	/// <param name='key'>
	/// In-app identifier
	/// </param>
	public override void BuyInapp (string key)
	{
		storeKit.BuyInapp(key);
	}
	

	/// <summary>
	/// Display app store with app on specified id
	/// </summary>
	/// <param name='appId'>
	/// App id in store
	/// </param>
	public override void DisplayAppInStore (string appId)
	{
		Application.OpenURL("market://details?id=" + appId);
	}

	/// <summary>
	/// The app's page in the market, the one DisplayAppInStore opens.
	/// </summary>
	public override string GetAppLink()
	{
		return "market://details?id=" + appId;
	}
	
	/// <summary>
	/// Restores all successful transactions
	/// </summary>
	public override void RestoreInapps ()
	{
		storeKit.RestoreInapps();
	}
	
	#endregion
	
	#region Etcetera
	
	/// <summary>
	/// Shows the Etcetra kit popup.
	/// </summary>
	public override void ShowPopup (string title, string message, string[] buttons)
	{
		etcetera.ShowPopup(title, message, buttons);
	}
	
	/// <summary>
	/// Shows prompt used in Leadboards and Achievemenets
	/// </summary>
	public override void ShowPrompt (string title, string message, string[] placeHolders, bool autocomplete)
	{
		etcetera.ShowPrompt(title, message, placeHolders, autocomplete);
	}

    /// <summary>
    /// Shows the update popup.
    /// </summary>

    public override void ShowUpdatePopup()
    {
		if(IsUpdateOnStore())
			etcetera.ShowUpdatePopup(remoteParameters["newVersion"], remoteParameters["updateMessage"]);
	}
	
	#endregion
	
	#region ONLINE	
	
	/// <summary>
	/// Gets player challenges
	/// </summary>
	public override void GetChallengeCounts ()
	{
		etcetera.GetChallengeCounts();
	}
	
	#endregion

	#region Banner View
	/// <summary>
	/// Shows the banner.
	/// </summary>
	public override void ShowBanner(BannerParameters bannerParameters)
	{
		if(!blockAllAds)
			actualBanner.ShowBanner(bannerParameters);
	}

	/// <summary>
	/// Shows Banner with selected variant banner variant - "bottom left|center|right" or "top left|center|right"
	/// </summary>
	public override void ShowBannerWithVariant (string bannerVariant, BannerParameters bannerParameters)
	{
		ShowBanner(bannerParameters);
	}
	

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public override void HideBanner()
	{
		actualBanner.HideBanner();
	}

	#endregion
	
	#region AD Manager	
	/// <summary>
	/// Blocks all ads.
	/// </summary>
	public override void BlockAllAds()
	{
		base.BlockAllAds();
		actualAd.Locked = true;
	}
	
	/// <summary>
	/// Unlocks all ads.
	/// </summary>
	public override void UnlockAllAds()
	{
		base.UnlockAllAds();
		actualAd.Locked = false;
	}

	protected override bool TryShowAd(Ad ad)
	{
		return actualAd.Provider.ShowAd();
	}

	protected override bool TryShowMoreGames(Ad ad)
	{
		return actualMoreGames.Provider.ShowMoreGames();
	}

	public override void OnApplicationPause(bool pause)
	{
		if(pause)
			BlockBackFromBackground();
		base.OnApplicationPause(pause);
	}	
	#endregion

	#region Events
	/// <summary>
	/// Public and parameterless, so it can be the target of a message sent by name from native
	/// code. It only logs and leaves all state unchanged.
	/// </summary>
	public void OnBannerHide ()
	{
		// The ">>>" prefix makes the line easy to find in the device log.
		Debug.Log (">>>>>>>>>>>>>>> OnBannerHide");
		
	}
	
	/// <summary>
	/// Also only logs and does not retry or hide anything.
	/// </summary>
	public void OnBannerIsNotShown ()
	{
		Debug.Log (">>>>>>>>>>>>>>> OnBannerIsNotShown");
	}
	
	#endregion

	#region Private Methods
	/// <summary>
	/// Inits the providers.
	/// </summary>
	void InitProviders ()
	{
		providerKey = new Dictionary<string, string[]>
		{
			{"RevmobProvider", new string[] {"YOUR_REVMOB_APP_ID"}},
			{"TapjoyProvider", new string[] {"YOUR_TAPJOY_APP_ID"}}
		};
		AndroidRevmobProvider revmob = (new GameObject("[RevmobProvider]")).AddComponent<AndroidRevmobProvider>();
		revmob.transform.parent = transform;
		revmob.Initialize(transform, providerKey["RevmobProvider"]);
		revmob.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
		revmob.AdFailEvent += AdFail;
		revmob.EndOfAdEvent += EndOfAd;
		revmob.EndOfMoreGamesEvent += EndOfMoreGames;
		revmob.BannerHideEvent += OnBannerHide;
		revmob.BannerIsNotShownEvent += OnBannerIsNotShown;
		actualAd = actualMoreGames = actualBanner = new Ad("RevmobProvider", revmob, true);
		adsProviders = new Dictionary<string, Ad> { { "RevMob", actualAd } };

		(new GameObject("[TapjoyProvider]")).AddComponent<AndroidTapjoyProvider>().Initialize(transform, providerKey["TapjoyProvider"]);
	}


	
	/// <summary>
	/// Blocks the back from background: a pause while an ad or a native window is on screen was
	/// caused by it.
	/// </summary>
	void BlockBackFromBackground ()
	{
		if(!adShowed.Blocked && (backgroundSemafor != null || actualAd.Provider.IsAdShowed))
			OnFalseBackFromBackground();
	}

	/// <summary>
	/// A native window silences the ad while it is open.
	/// </summary>
	void BlockSemafor ()
	{
		if(backgroundSemafor == null)
		{
			backgroundSemafor = new Semafor();
			backgroundSemafor.RegisterProvider(actualAd.Provider);
		}
	}

	void RestoreSemafor ()
	{
		if(backgroundSemafor != null)
		{
			backgroundSemafor.Unlockall();
			backgroundSemafor = null;
		}
	}


	/// <summary>
	/// Inits the plist.
	/// </summary>
	void InitPlist ()
	{
	}
	
	#endregion
}
