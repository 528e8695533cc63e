/*
 * Gives the game a static entry point to the platform plugin layer. StartPluginManager must run
 * first: it creates one persistent GameObject, attaches this component and the platform-specific
 * manager, wires up the platform events and initializes the manager. After that, each public
 * static method fills in default arguments, checks that an instance exists and passes the call
 * through a private instance method to the IPlatformPluginManager. Results come back as static
 * events, raised through the protected static On methods.
 */
using System.Collections.Generic;
using UnityEngine;



	public partial class PluginManager : MonoBehaviour {

		/// <summary>
		/// The platform implementation that the static methods below forward to.
		/// </summary>
		private IPlatformPluginManager platformPluginManager;

		/// <summary>
		/// Unity creates the component through AddComponent in StartPluginManager; the constructor
		/// does nothing.
		/// </summary>
		public PluginManager() {}

		/// <summary>
		/// Set only by StartPluginManager. While it is null, every static call below is silently
		/// dropped.
		/// </summary>
		private static PluginManager instance;

		/***********************
* 
* Events - something hapenes in app
* 
* ********************/

#region Events

		//1:1 with PlatformPluginManager
		public static event PluginManagerAction 		PluginManagerIsReadyEvent;
		public static event PluginManagerAction 		BackFromBackgroundEvent;
		public static event PluginManagerAction 		DisableAllTouchesEvent;
		public static event PluginManagerAction 		EnableAllTouchesEvent;
		public static event PluginManagerActionString 	GetWorldRankSucesfullEvent;
		public static event PluginManagerAction 		GetWorldRankFailEvent;
		public static event PluginManagerActionString 	PurchaseInappSucesfullEvent;
		public static event PluginManagerActionString 	PurchaseInappFailEvent;
		public static event PluginManagerAction 		RestoreInappsSuccessfullEvent;
		public static event PluginManagerAction 		RestoreInappsFailEvent;
		public static event PluginManagerAction 		InitInappsSuccessfullEvent;	
		public static event AdActionString 				PopupButtonClickEvent;
		public static event AdAction 					PopupCancelledEvent;
		public static event AdActionString 				PromptWithOneFieldFinishedEvent;
		public static event AdActionDoubleString 		PromptWithTwoFieldFinishedEvent;
		public static event AdAction 					PromptCancelledEvent;
		public static event PluginManagerAction 		PropellerFailEvent;		
		public static event PluginManagerAction			PropellerEndGUIEvent;
		public static event PluginManagerAction			PropellerStartMatchEvent;
		public static event PluginManagerActionInt 		PropellerUpdateChallengeCountEvent;
		
		
		/// <summary>
		/// Each raiser checks for subscribers first, so with none attached the call does nothing.
		/// </summary>
		protected static void	OnPluginManagerIsReady(){
			if(PluginManagerIsReadyEvent!=null)
				PluginManagerIsReadyEvent();
		}
		protected static void	OnBackFromBackground(){
			if(BackFromBackgroundEvent!=null)
				BackFromBackgroundEvent();
		}
		protected static void	OnDisableAllTouches(){
			if(DisableAllTouchesEvent!=null)
				DisableAllTouchesEvent();
		}	
		protected static void	OnEnableAllTouches(){
			if(EnableAllTouchesEvent!=null)
				EnableAllTouchesEvent();
		}
		protected static void OnGetWorldRankSucesfull(string score){
			if(GetWorldRankSucesfullEvent!=null)
				GetWorldRankSucesfullEvent(score);				
		}
		protected static void OnGetWorldRankFail(){
			if(GetWorldRankFailEvent!=null)
				GetWorldRankFailEvent();			
		}
		protected static void OnInitInappsSuccessfull(){
			if(InitInappsSuccessfullEvent!=null)
				InitInappsSuccessfullEvent();
		}
		protected static void OnPurchaseSucesfull(string val){
			if(PurchaseInappSucesfullEvent!=null)
				PurchaseInappSucesfullEvent(val);
		}
		protected static void OnPurchaseFail(string val){
			if(PurchaseInappFailEvent!=null)
				PurchaseInappFailEvent(val);			
		}
		protected static void OnRestoreInappsSuccesssfull(){
			if(RestoreInappsSuccessfullEvent!=null)
				RestoreInappsSuccessfullEvent();
		}
		protected static void OnRestoreInappsFail(){
			if(RestoreInappsFailEvent!=null)
				RestoreInappsFailEvent();
		}
		protected static void OnPopupClick(string button){
			if(PopupButtonClickEvent!=null)
				PopupButtonClickEvent(button);
		}
		protected static void OnPopupCancelled(){
			if(PopupCancelledEvent!=null)
				PopupCancelledEvent();
		}
		protected static void OnPomptFinished(string text){
			if(PromptWithOneFieldFinishedEvent!=null)
				PromptWithOneFieldFinishedEvent(text);
		}
		protected static void OnPomptFinished(string text1, string test2){
			if(PromptWithTwoFieldFinishedEvent!=null)
				PromptWithTwoFieldFinishedEvent(text1,test2);
		}
		protected static void OnPomptCancelled(){
			if(PromptCancelledEvent!=null)
				PromptCancelledEvent();
		}
		protected static void OnPropellerFail(){
			if(PropellerFailEvent!=null)
				PropellerFailEvent();
		}
		protected static void OnPropellerEndGUI(){
			if(PropellerEndGUIEvent!=null)
				PropellerEndGUIEvent();
		}
		protected static void OnPropellerStartMatch(){
			if(PropellerStartMatchEvent!=null)
				PropellerStartMatchEvent();
		}
		protected static void OnPropellerUpdateChallengeCount(int count){
			if(PropellerUpdateChallengeCountEvent!=null)
				PropellerUpdateChallengeCountEvent(count);
		}

		#endregion


		/***********************
		 * 
		 * Methods - intents for user interface
		 * 
		 * ********************/
		
		public static void StartPluginManager(){
			GameObject pluginManagerObject = new GameObject("[PluginManager]");
			// DontDestroyOnLoad keeps the object, and both components on it, alive across scene
			// loads. Calling this method again builds a second object and points instance at it.
			DontDestroyOnLoad(pluginManagerObject);
			instance = pluginManagerObject.AddComponent<PluginManager>();
			// Both components live on the same GameObject. Any platform not listed, including the
			// editor and desktop players, gets EditorPluginManager.
			switch(Application.platform){
			case RuntimePlatform.IPhonePlayer:
				instance.platformPluginManager = pluginManagerObject.AddComponent<IOSPluginManager>();
				break;
			case RuntimePlatform.Android:
				instance.platformPluginManager = pluginManagerObject.AddComponent<AndroidPluginManager>();
				break;
			case RuntimePlatform.WP8Player:
			case RuntimePlatform.MetroPlayerX86:
			case RuntimePlatform.MetroPlayerX64:
			case RuntimePlatform.MetroPlayerARM:
				instance.platformPluginManager = pluginManagerObject.AddComponent<WPPluginManager>();
				break;
			default:
				instance.platformPluginManager = pluginManagerObject.AddComponent<EditorPluginManager>();
				break;
			}
			Logger.Log(MessageType.start_plugin_manager);
			// Runs before Initialize because the base Initialize can raise the ready event before
			// it returns, so forwarding is in place before that first event.
			ForwardPlatformEvents(instance.platformPluginManager);
			instance.platformPluginManager.Initialize();
		}
		
		public static void ShowAdIfPossible(bool rateIsAppAvaileable){
			// Every static call is ignored until StartPluginManager has set instance.
			if(instance != null) instance.showAdIfPossible(rateIsAppAvaileable);
		}
	
		public static void ShowAdIfPossible(){
			// The rate flag defaults to false.
			ShowAdIfPossible(false);
		}
		
		public static void ShowAdWithVariant(AdVariant adVariant){
			// The enum member's name becomes the variant string.
			ShowAdWithVariant(adVariant.ToString());
		}
	
		public static void ShowAdWithVariant(string adVariant){
			if(instance != null) instance.showAdWithVariant(adVariant);
		}
		
		public static void ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
		{
			// The position, size and flag are packed by NewBannerParameters into one object per
			// call.
			if(instance != null) instance.showBanner(bannerPosition, suggestedSize, showOnlyInSuggestedSize);
		}
		
		public static void ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize){
			ShowBanner(bannerPosition, suggestedSize, false);
		}
		
		public static void ShowBanner(){
			// Defaults to bottom center.
			ShowBanner(BannerPosition.bottom_center);
		}
		
		public static void ShowBanner(BannerPosition bannerPosition){
			// Forwarded with Vector2.zero as the size and the size-only flag false.
			if(instance != null) instance.showBanner(bannerPosition);
		}

		public static void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
			if(instance != null) instance.showBannerWithVariant(bannerVariant, bannerPosition, suggestedSize, showOnlyInSuggestedSize);
		}
	
		public static void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition, Vector2 suggestedSize){
			ShowBannerWithVariant(bannerVariant, bannerPosition, suggestedSize, false);
		}

		public static void ShowBannerWithVariant (string bannerVariant){
			// Uses the same bottom-center default as ShowBanner().
			ShowBannerWithVariant(bannerVariant, BannerPosition.bottom_center);
		}

		public static void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition){
			// Gets the same Vector2.zero and false defaults as ShowBanner(BannerPosition).
			if(instance != null) instance.showBannerWithVariant(bannerVariant, bannerPosition);
		}
	
		public static void HideBanner (){
			if(instance != null) instance.hideBanner();
		}
		
		public static void ShowMoreGames(){
			if(instance != null) instance.showMoreGames();
		}
		
		
		
		public static void ShowInteractiveAd(){
			if(instance != null) instance.showInteractiveAd();
		}
		
		public static void ShowInteractiveAdWithVariant (string variant){
			if(instance != null) instance.showInteractiveAdWithVariant(variant);
		}

		public static void HideInteractiveAd(){
			if(instance != null) instance.hideInteractiveAd();
		}
		
		public static void BlockAllAds(){
			if(instance != null) instance.blockAllAds();
		}
		
		public static void UnlockAllAds(){
			if(instance != null) instance.unlockAllAds();
		}
		
		public static void ShowLeaderboard(string leaderboardId){
			// Defaults the time scope to all.
			ShowLeaderboard(leaderboardId, LeaderboardTimeScope.all);
		}
		
		public static void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope){
			if(instance != null) instance.showLeaderboard(leaderboardId, timeScope);
		}
		
		public static void ShowLeaderboards(LeaderboardTimeScope timeScope){
			if(instance != null) instance.showLeaderboards(timeScope);
		}
		
		public static void ReportAchievement (string achievemenetId, float percent){
			if(instance != null) instance.reportAchievement(achievemenetId, percent);
		}
		
		public static void ResetAchievements(){
			if(instance != null) instance.resetAchievements();
		}
		
		public static void ShowAchievements(){
			if(instance != null) instance.showAchievements();
		}
		
		public static void ReportScore(int score, string leaderboardId){
			if(instance != null) instance.reportScore(score, leaderboardId);
		}
		
		public static void GetWorldRank(string leaderboard){
			if(instance != null) instance.getWorldRank(leaderboard);
		}
		
		public static void InitInapps (string[] keys){
			if(instance != null) instance.initInapps(keys);
		}
		
		public static void BuyInapp (string key){
			if(instance != null) instance.buyInapp(key);
		}
		
		public static void DisplayAppInStore (string appId){
			if(instance != null) instance.displayAppInStore(appId);
		}

		public static void RestoreInapps(){
			if(instance != null) instance.restoreInapps();
		}
		
		public static void ShowPopup (string title, string message, string button){
			// A single button is wrapped into a one-element array.
			ShowPopup(title, message, new string[]{ button });
		}
	
		public static void ShowPopup (string title, string message, string[] buttons){
			if(instance != null) instance.showPopup(title, message, buttons);
		}

		public static void ShowPrompt (string title, string message, string placeHolder, bool autocomplete){
			// One placeholder per field: this overload sends a one-element array and the next
			// overload a two-element one.
			if(instance != null) instance.showPrompt(title, message, new string[]{ placeHolder }, autocomplete);
		}
		
		public static void ShowPrompt (string title, string message, string placeHolder1, string placeHolder2, bool autocomplete){
			if(instance != null) instance.showPrompt(title, message, new string[]{ placeHolder1, placeHolder2 }, autocomplete);
		}		

		public static void GetChallengeCounts(){
			if(instance != null) instance.getChallengeCounts();
		}


		public static void RefreshConfig (){
			// The base refresh runs to completion before this returns and does not touch the ready
			// flags, so PluginManagerIsReadyEvent is not raised again.
			if(instance != null) instance.refreshConfig();
		}
	
		public static void RefreshConfig (string configUrl){
			if(instance != null) instance.refreshConfig(configUrl);
		}


		public static void UnlockInapp( string key ){
			// Marks a product owned without a store purchase, through the platform manager's
			// UnlockInapp.
			if(instance != null) instance.unlockInapp(key);
		}

		/*******************
		 * 
		 * Delegates - realization of actions
		 * 
		 * ***********************/
		
		private void showPopup (string title, string message, string[] buttons){
			platformPluginManager.ShowPopup(title, message, buttons);
		}
	
	
		private void showPrompt (string title, string message, string[] placeHolders, bool autocomplete){
			platformPluginManager.ShowPrompt(title, message, placeHolders, autocomplete);
		}
	
		private void showAdIfPossible(bool rateIsAppAvaileable){
			platformPluginManager.ShowAdIfPossible(rateIsAppAvaileable);
		}
	
		private void showAdWithVariant (string adVariant){
			platformPluginManager.ShowAdWithVariant(adVariant);
		}
	
		private void showBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
			// BannerParameters is built here, so platform managers receive a single object.
			platformPluginManager.ShowBanner(NewBannerParameters(bannerPosition, suggestedSize, showOnlyInSuggestedSize));
		}
	
		private void showBanner(BannerPosition bannerPosition){
			showBanner(bannerPosition, Vector2.zero, false);
		}
	
		private void showBannerWithVariant (string bannerVariant, BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
			platformPluginManager.ShowBannerWithVariant(bannerVariant, NewBannerParameters(bannerPosition, suggestedSize, showOnlyInSuggestedSize));
		}
	
		private void showBannerWithVariant (string bannerVariant, BannerPosition bannerPosition){
			showBannerWithVariant(bannerVariant, bannerPosition, Vector2.zero, false);
		}
	
		private void hideBanner(){
			platformPluginManager.HideBanner();
		}
	
		private void showInteractiveAd(){
			platformPluginManager.ShowInteractiveAd();
		}
		
		private void showInteractiveAdWithVariant(string variant){
			// The base platform implementation discards the variant and shows the same interactive
			// ad.
			platformPluginManager.ShowInteractiveAdWithVariant(variant);
		}

		private void hideInteractiveAd(){
			platformPluginManager.HideInteractiveAd();
		}
	
		private void blockAllAds(){
			// In the base implementation this also calls HideBanner, and the block lasts until
			// UnlockAllAds.
			platformPluginManager.BlockAllAds();
		}

		private void unlockAllAds(){
			platformPluginManager.UnlockAllAds();
		}

		private void showMoreGames(){
			platformPluginManager.ShowMoreGames();
		}

		private void showLeaderboard(string leaderboard, LeaderboardTimeScope timeScope){
			platformPluginManager.ShowLeaderboard(leaderboard, timeScope);
		}
	
		private void showLeaderboards(LeaderboardTimeScope timeScope){
			platformPluginManager.ShowLeaderboards(timeScope);
		}

	
		private void reportAchievement(string achevemenetId, float percent){
			platformPluginManager.ReportAchievement(achevemenetId, percent);
		}
	
		private void resetAchievements(){
			platformPluginManager.ResetAchievements();
		}
	
		private void showAchievements(){
			platformPluginManager.ShowAchievements();
		}
	
		private void reportScore(int score, string leaderboard){
			platformPluginManager.ReportScore(score, leaderboard);
		}
	
		private void getWorldRank(string leaderboard){
			platformPluginManager.GetWorldRank(leaderboard);
		}
	
		private void initInapps(string[] keys){
			platformPluginManager.InitInapps(keys);
		}
	
		private void buyInapp(string key){
			platformPluginManager.BuyInapp(key);
		}
	
		private void restoreInapps(){
			platformPluginManager.RestoreInapps();
		}
	
		private void displayAppInStore(string appId){
			platformPluginManager.DisplayAppInStore(appId);
		}
	
		private void getChallengeCounts(){
			platformPluginManager.GetChallengeCounts();
		}

		private void refreshConfig(){
			platformPluginManager.RefreshConfig();
		}

		private void refreshConfig(string configUrl){
			platformPluginManager.RefreshConfig(configUrl);
		}

		public void unlockInapp( string key ){
			platformPluginManager.UnlockInapp(key);
		}

		#region Aplications specific methods 

		/// <summary>
		/// Read by PlatformPluginManager.GetInappPrice; while it is null, prices and currency
		/// symbols come back null.
		/// </summary>
		public static List<InappProduct> InappProductList;

        /// <summary>
        /// Always null, because it is readonly and initialized to null.
        /// </summary>
        public static readonly string[] kindleDeviceTypes = null;

		#endregion
}
