using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Android implementation of PlatformPluginManager. Every override here has an empty body, so calls
/// from shared code return immediately, and no callback, purchase or ad ever follows.
/// </summary>
public class AndroidPluginManager : PlatformPluginManager
{
	#region Variables

	/// <summary>
	/// These fields are declared but never assigned in this class, so they stay null unless a
	/// subclass sets them.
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
	/// Never assigned here, so these stay null as well.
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
	/// Monos the start.
	/// </summary>
	void Start() 
	{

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

	}


	
	#endregion
		
	#region GAMECENTER
	
	/// <summary>
	/// Show leaderboard in default scope
	/// </summary>

	public override void ShowLeaderboard (string leaderboardId, LeaderboardTimeScope timeScope)
	{

	}


	/// <summary>
	/// Takes only the time scope and no leaderboard id, unlike ShowLeaderboard above.
	/// </summary>
	public override void ShowLeaderboards(LeaderboardTimeScope  timeScope)
	{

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

	}
	
	/// <summary>
	/// Reset all achievements.
	/// </summary>
	public override void ResetAchievements()
	{

	}
	
	/// <summary>
	/// Show standard achievements dialog
	/// </summary>
	public override void ShowAchievements ()
	{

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

	}
	
	/// <summary>
	/// get world rank and score of player
	/// </summary>
	/// <param name='leaderboard'>
	/// Leaderboard id.
	/// </param>
	public override void GetWorldRank (string leaderboard)
	{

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

	}
	
	
	/// <summary>
	/// Perform buy action of in-app with specified identifier
	/// </summary>
	/// <param name='key'>
	/// In-app identifier
	/// </param>
	public override void BuyInapp (string key)
	{

	}
	

	/// <summary>
	/// Display app store with app on specified id
	/// </summary>
	/// <param name='appId'>
	/// App id in store
	/// </param>
	public override void DisplayAppInStore (string appId)
	{

	}
	
	/// <summary>
	/// Restores all successful transactions
	/// </summary>
	public override void RestoreInapps ()
	{

	}
	
	#endregion
	
	#region Etcetera
	
	/// <summary>
	/// Shows the Etcetra kit popup.
	/// </summary>
	public override void ShowPopup (string title, string message, string[] buttons)
	{
	}
	
	/// <summary>
	/// Shows prompt used in Leadboards and Achievemenets
	/// </summary>
	public override void ShowPrompt (string title, string message, string[] placeHolders, bool autocomplete)
	{

	}

    /// <summary>
    /// Shows the update popup.
    /// </summary>

    public override void ShowUpdatePopup()
    {

	}
	
	#endregion
	
	#region ONLINE	
	
	/// <summary>
	/// Gets player challenges
	/// </summary>
	public override void GetChallengeCounts ()
	{


	}
	
	#endregion

	#region Banner View
	/// <summary>
	/// Shows the banner.
	/// </summary>
	public override void ShowBanner(BannerParameters bannerParameters)
	{

	}

	/// <summary>
	/// Shows Banner with selected variant banner variant - "bottom left|center|right" or "top left|center|right"
	/// </summary>
	public override void ShowBannerWithVariant (string bannerVariant, BannerParameters bannerParameters)
	{

	}
	

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public override void HideBanner()
	{

	}

	#endregion
	
	#region AD Manager	
	/// <summary>
	/// Blocks all ads.
	/// </summary>
	public override void BlockAllAds()
	{

	}
	
	/// <summary>
	/// Unlocks all ads.
	/// </summary>
	public override void UnlockAllAds()
	{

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

	}


	
	/// <summary>
	/// Blocks the back from background.
	/// </summary>
	void BlockBackFromBackground ()
	{
	}


	/// <summary>
	/// Inits the plist.
	/// </summary>
	void InitPlist ()
	{
	}
	
	#endregion
}
