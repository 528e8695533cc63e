using System.Collections.Generic;
using UnityEngine;



	public partial class PluginManager : MonoBehaviour {

		/// <summary>
		/// The platform implementation that the static methods below would forward to.
		/// </summary>
		private IPlatformPluginManager platformPluginManager;

		public PluginManager() {}

		/// <summary>
		/// Single shared instance behind the static API, so all static calls refer to one manager.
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
		/// <summary>
		/// Named differently from PlatformPluginManager.PurchaseSucesfullEvent, which carries the
		/// same purchase key.
		/// </summary>
		public static event PluginManagerActionString 	PurchaseInappSucesfullEvent;
		public static event PluginManagerActionString 	PurchaseInappFailEvent;
		public static event PluginManagerAction 		RestoreInappsSuccessfullEvent;
		public static event PluginManagerAction 		RestoreInappsFailEvent;
		public static event PluginManagerAction 		InitInappsSuccessfullEvent;	
		/// <summary>
		/// These popup and prompt events use the Ad* delegate types, unlike the PluginManager*
		/// types used by the other events.
		/// </summary>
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
		/// As in PlatformPluginManager, raising an event with no subscribers does nothing.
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
		/// <summary>
		/// The one-field and two-field prompt results go through separate events, chosen by
		/// overload.
		/// </summary>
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
			DontDestroyOnLoad(pluginManagerObject);
			instance = pluginManagerObject.AddComponent<PluginManager>();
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
			instance.platformPluginManager.Initialize();
		}
		
		/// <summary>
		/// Static entry points with several overloads. The shorter forms supply default arguments
		/// for the fullest overload.
		/// </summary>
		public static void ShowAdIfPossible(bool rateIsAppAvaileable){
	
		}
	
		public static void ShowAdIfPossible(){
	
		}
		
		public static void ShowAdWithVariant(AdVariant adVariant){
	
		}
	
		public static void ShowAdWithVariant(string adVariant){
	
		}
		
		/// <summary>
		/// showOnlyInSuggestedSize restricts the banner to suggestedSize rather than treating it as
		/// a hint.
		/// </summary>
		public static void ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize)
		{
	
		}
		
		public static void ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize){
	
		}
		
		public static void ShowBanner(){
			
		}
		
		public static void ShowBanner(BannerPosition bannerPosition){

		}

		public static void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
	
		}
	
		public static void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition, Vector2 suggestedSize){

		}

		public static void ShowBannerWithVariant (string bannerVariant){

		}

		public static void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition){
	
		}
	
		public static void HideBanner (){

		}
		
		public static void ShowMoreGames(){

		}
		
		
		
		public static void ShowInteractiveAd(){

		}
		
		public static void ShowInteractiveAdWithVariant (string variant){
	
		}

		public static void HideInteractiveAd(){

		}
		
		public static void BlockAllAds(){

		}
		
		public static void UnlockAllAds(){

		}
		
		public static void ShowLeaderboard(string leaderboardId){

		}
		
		public static void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope){

		}
		
		public static void ShowLeaderboards(LeaderboardTimeScope timeScope){
		
		}
		
		public static void ReportAchievement (string achievemenetId, float percent){
	
		}
		
		public static void ResetAchievements(){

		}
		
		public static void ShowAchievements(){

		}
		
		public static void ReportScore(int score, string leaderboardId){

		}
		
		public static void GetWorldRank(string leaderboard){

		}
		
		public static void InitInapps (string[] keys){
	
		}
		
		public static void BuyInapp (string key){
	
		}
		
		public static void DisplayAppInStore (string appId){

		}

		public static void RestoreInapps(){

		}
		
		/// <summary>
		/// The single-button form corresponds to the array overload with one element.
		/// </summary>
		public static void ShowPopup (string title, string message, string button){
	
		}
	
		public static void ShowPopup (string title, string message, string[] buttons){
	
		}

		/// <summary>
		/// The one- and two-placeholder forms map to the private showPrompt, which takes a
		/// placeholder array.
		/// </summary>
		public static void ShowPrompt (string title, string message, string placeHolder, bool autocomplete){
	
		}
		
		public static void ShowPrompt (string title, string message, string placeHolder1, string placeHolder2, bool autocomplete){

		}		

		public static void GetChallengeCounts(){
	
		}


		public static void RefreshConfig (){
	
		}
	
		public static void RefreshConfig (string configUrl){
	
		}


		public static void UnlockInapp( string key ){

		}

		/*******************
		 * 
		 * Delegates - realization of actions
		 * 
		 * ***********************/
		
		private void showPopup (string title, string message, string[] buttons){

		}
	
	
		private void showPrompt (string title, string message, string[] placeHolders, bool autocomplete){

		}
	
		private void showAdIfPossible(bool rateIsAppAvaileable){
	
		}
	
		private void showAdWithVariant (string adVariant){
	
		}
	
		private void showBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
	
		}
	
		private void showBanner(BannerPosition bannerPosition){
	
		}
	
		private void showBannerWithVariant (string bannerVariant, BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize){
	
		}
	
		private void showBannerWithVariant (string bannerVariant, BannerPosition bannerPosition){
	
		}
	
		private void hideBanner(){
	
		}
	
		private void showInteractiveAd(){
	
		}
		
		private void showInteractiveAdWithVariant(string variant){
	
		}

		private void hideInteractiveAd(){
	
		}
	
		private void blockAllAds(){
	
		}

		private void unlockAllAds(){
	
		}

		private void showMoreGames(){
	
		}

		private void showLeaderboard(string leaderboard, LeaderboardTimeScope timeScope){
	
		}
	
		private void showLeaderboards(LeaderboardTimeScope timeScope){

		}

	
		private void reportAchievement(string achevemenetId, float percent){
	
		}
	
		private void resetAchievements(){
	
		}
	
		private void showAchievements(){
	
		}
	
		private void reportScore(int score, string leaderboard){
	
		}
	
		private void getWorldRank(string leaderboard){
	
		}
	
		private void initInapps(string[] keys){
	
		}
	
		private void buyInapp(string key){
	
		}
	
		private void restoreInapps(){
	
		}
	
		private void displayAppInStore(string appId){
	
		}
	
		private void getChallengeCounts(){

		}

		private void refreshConfig(){

		}

		private void refreshConfig(string configUrl){

		}

		public void unlockInapp( string key ){

		}

		#region Aplications specific methods 

		/// <summary>
		/// Static, so it is shared by every PluginManager and lasts for the whole app session.
		/// </summary>
		public static List<InappProduct> InappProductList;

        /// <summary>
        /// Always null as declared, because it is readonly and has no initializer.
        /// </summary>
        public static readonly string[] kindleDeviceTypes = null;

		#endregion
}
