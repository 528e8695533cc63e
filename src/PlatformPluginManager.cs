/*
 * Runs the shared, platform-independent side of the plugin layer: ad rotation, config loading,
 * persisted settings, local notifications and event relays. Store, leaderboard and ad-display work
 * is left to abstract or virtual members that subclasses fill in. Initialize builds the state in a
 * fixed order and raises the ready event once both the initialized flag and the XML-read flag are
 * set. Config flows from XML dictionaries through GetNewConfig, the sequence loaders, the weight
 * tables and PublicConfig into remoteParameters and the InteligentAdSequence objects.
 * SaveXmlParams mirrors that config to PlayerPrefs on refresh, pause and quit, while
 * ShowAdIfPossible moves adSequence on through AdFail or EndOfAd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



	public abstract partial class PlatformPluginManager : UnityEngine.MonoBehaviour , IPlatformPluginManager {

	
		/// <summary>
		/// Settings that come from config XML or fall back to PlayerPrefs defaults. Every value is
		/// kept as a string and parsed where it is used, so code that reads a key such as
		/// "delayBetweenAds" or "failCap" expects InitDefaultXmlParams to have run first.
		/// </summary>
		protected 			      Dictionary< string , string > 			remoteParameters;
		/// <summary>
		/// Device-side values: the store languages and the two saved version strings.
		/// </summary>
		protected 			      Dictionary< string , string > 			localParameters;
	
		/// <summary>
		/// Every config value that converts to a float, keyed by its config key and kept across
		/// configs, so UpdateWeights also replays weights from configs read earlier.
		/// </summary>
		private               Dictionary< string , float >				adsWeights;
	
		/// <summary>
		/// Configs read by LoadXmlWithName, pushed in load order and drained last-first by
		/// AllConfigXmlsInterpretation. A config that could not be read sits here as null.
		/// </summary>
		private               Stack< Dictionary< string , string > >	xmlConfigs;
		
		/// <summary>
		/// Providers keyed by name. UpdateWeight looks one up by the part of a weight key before
		/// the first dot, and ShowDoubleAd looks them up by fixed names.
		/// </summary>
		protected             Dictionary< string , Ad >				adsProviders;
	
		/// <summary>
		/// The last raw string seen for each sequence name. LoadSequnecesStrings overwrites an
		/// entry whenever a config carries that key.
		/// </summary>
		private               Dictionary< string , string >				adSequencesStrings;
		private               Dictionary< string , string >				bannerSequencesStrings;
	
		/// <summary>
		/// The interstitial sequence. ShowAdIfPossible shows its Current entry, and EndOfAd and
		/// AdFail move it on.
		/// </summary>
		protected 			  InteligentAdSequence 						adSequence;
		protected 			  InteligentAdSequence 						saveAdsSequence;
		protected 			  InteligentAdSequence 						doubleAdsSequence;
		protected 			  InteligentAdSequence 						saveBannersSequence;
		protected 			  InteligentAdSequence 						bannerSequence;
		/// <summary>
		/// The sequence for the more-games screen; EndOfMoreGames advances it.
		/// </summary>
		protected 			  InteligentAdSequence 						moreGamesSequence;
	
		/// <summary>
		/// Map from name to sequence, rebuilt by InitSequences on each config refresh, so
		/// LoadSequnecesStrings can reload a sequence by the config key that names it.
		/// </summary>
		protected 			  Dictionary< string , InteligentAdSequence > 	adSequences;
		protected 			  Dictionary< string , InteligentAdSequence > 	bannerSequences;
	
		/// <summary>
		/// The platform managers call this after creating their providers: sequences, notifications
		/// and config, the InteractiveAdsManager child, then the ready event.
		/// </summary>
		public virtual 		                                        void				Initialize(){
			// Read first because InitDefaultXmlParams, reached through RefreshConfig, copies
			// actualVersion into remoteParameters, and GetNewConfig falls back to it when a config
			// has no version.
			actualVersion = PlistAndAppVerReader.GetAppVersion();
			// Both containers must exist before RefreshConfig, since LoadXmlWithName pushes onto
			// xmlConfigs and AdsWeightInterpretation writes into adsWeights.
			xmlConfigs = new Stack< Dictionary< string , string > >();
			adsWeights = new Dictionary< string , float >();
			InitAdSequences();
			LoadDefaultNotification();
			RefreshConfig();
			// Reuses an InteractiveAdsManager already in the scene. Only when none is found is a
			// child object created under this manager, so it shares this manager's lifetime.
			interactiveAdsManager = (InteractiveAdsManager)FindObjectOfType(typeof(InteractiveAdsManager));
			if(interactiveAdsManager == null)
			{
				GameObject child = new GameObject("[InteractiveAdsManager]");
				child.transform.parent = transform;
				interactiveAdsManager = child.AddComponent<InteractiveAdsManager>();
			}
			interactiveAdsManager.Initialize(transform);
			// Lets interactiveAdWasFinished clear isInteractiveAdActive, which otherwise keeps
			// ShowAdIfPossible returning early.
			interactiveAdsManager.InteractiveAdWasFinishedEvent += interactiveAdWasFinished;
			CheckLaunchAfterNotification();
			// With both flags starting false, IsInitialized only sets its own flag, and the ready
			// event fires from IsXMLReaded on the next line. Either order raises the event once
			// here.
			IsInitialized();
			IsXMLReaded();
		}
		
		protected    			              string 					appstoreLang = null;
		protected    		                  string 					androidLang = null;
		
		protected     			              bool 						isInteractiveAdActive = false;
	
		protected     			              InteractiveAdsManager 	interactiveAdsManager;

		
		/// <summary>
		/// One half of a two-flag gate: whichever of IsInitialized and IsXMLReaded runs second
		/// calls OnPluginManagerIsReady. Calling either again after both flags are set raises the
		/// event again.
		/// </summary>
		public           		             void						IsInitialized(){
			isInitialized = true;
			if(isXMLReaded)
				OnPluginManagerIsReady();
		}

		
		/// <summary>
		/// Also clears readingXML, because the XML pass is over once this is called.
		/// </summary>
		public           		             void						IsXMLReaded(){
			isXMLReaded = true;
			readingXML = false;
			if(isInitialized)
				OnPluginManagerIsReady();
		}

     #region IPluginManager implementation
	
		public event AdAction DisableAllTouchesEvent;

		public event AdAction EnableAllTouchesEvent;
	
		public event AdActionString GetWorldRankSucesfullEvent;

		public event AdAction GetWorldRankFailEvent;
	
		public event AdAction BackFromBackgroundEvent;

		public event AdAction PluginManagerIsReadyEvent;
	
		/// <summary>
		/// Shows the current ad of adSequence unless ads are blocked, an interactive ad is on, or the
		/// last ad was shown less than delayBetweenAds ago. The rate flag is not used.
		/// </summary>
		public void 					ShowAdIfPossible (bool rateIsAppAvaileable)
		{
			// Checked first, so a blocked or interactive-ad state returns before any remote
			// parameter is read.
			if(blockAllAds || isInteractiveAdActive)
				return;
			// Re-read on every call, so a refreshed config takes effect at once. A value worth 30
			// minutes gives 1800 seconds, so an ad shown at Time.time 100 holds back further ads
			// until 1900.
			delayBetweenAds = (float)remoteParameters["delayBetweenAds"].TimeSpanFromString().TotalSeconds;
			// A value that bool.TryParse cannot read leaves doubleAdsOn false, which turns the
			// follow-up ad off.
			bool.TryParse(remoteParameters["doubleAdsOn"], out doubleAdsOn);
			// lastAd stays null until the first successful show, so the first ad is never held
			// back by the delay.
			if(lastAd != null && Time.time - lastTimeOfShowingAd < delayBetweenAds)
				return;
			Logger.Log(MessageType.show_ad);
			Ad ad = adSequence.Current;
			if(TryShowAd(ad))
			{
				// The delay clock starts only on success. A failed attempt leaves
				// lastTimeOfShowingAd unchanged, so the next call may try again at once.
				lastAd = ad;
				lastTimeOfShowingAd = Time.time;
				ShowDoubleAd(ad);
			}
			else
			{
				// The failure counts toward failCap; the sequence moves on here only when the cap
				// is reached.
				AdFail();
			}
		}
	
		/// <summary>
		/// Every variant is served from adSequence.
		/// </summary>
		public void 					ShowAdWithVariant (string adVariant)
		{
			Logger.Log(getTime()+"#PlatformPluginManager#ShowAdWithVariant: "+adVariant);
			ShowAdIfPossible(false);
		}
		
		public void						ShowMoreGames(){
			// moreGamesShowed stays true from a successful show until EndOfMoreGames clears it, so
			// any request in between is ignored.
			if(blockAllAds || moreGamesShowed)
				return;
			Logger.Log(MessageType.show_more_games);
			// A false result leaves the flag clear, so the next call retries the same Current
			// entry.
			moreGamesShowed = TryShowMoreGames(moreGamesSequence.Current);
		}

		public virtual void 				ShowBanner (BannerParameters bannerParameters)
		{
		
		}
	
		public virtual void 					ShowBannerWithVariant (string bannerVariant, BannerParameters bannerParameters)
		{
		
		}

	
		public virtual void							HideBanner (){
	
		}
		
		/// <summary>
		/// The variant is not passed on, so every variant shows the same interactive ad.
		/// </summary>
		public virtual void				ShowInteractiveAdWithVariant(string variant){
			ShowInteractiveAd();
		}
		
		public virtual void						HideInteractiveAd(){
			interactiveAdsManager.EndInteractiveAd();
		}
		
		public virtual void						BlockAllAds(){
			blockAllAds = true;
			// Calls the virtual HideBanner, which is empty here, so only subclasses that override
			// it take a visible banner down.
			HideBanner();
		}
		
		/// <summary>
		/// Only clears the flag; a banner hidden by BlockAllAds is not shown again.
		/// </summary>
		public   		virtual  void			UnlockAllAds() { blockAllAds = false; }
	
		public virtual void 				RefreshConfig ()
		{
			// readingXML stays true for the whole pass: defaults, loading, interpretation and
			// saving to PlayerPrefs.
			readingXML = true;
			InitXmlConfig();
			AllConfigXmlsInterpretation();
			SaveXmlParams();
			readingXML = false;
		}
	
		/// <summary>
		/// Same pass as RefreshConfig() but loads only the named config instead of the two fixed
		/// ones; LoadXmlWithName appends ".xml" to the name.
		/// </summary>
		public virtual void 				RefreshConfig (string configUrl)
		{
			readingXML = true;
			InitXmlConfig(configUrl);
			AllConfigXmlsInterpretation();
			SaveXmlParams();
			readingXML = false;
		}
		

		
		/// <summary>
		/// Marks the in-app owned; IsInappBought answers it from PlayerPrefs, across runs.
		/// </summary>
		public virtual void					UnlockInapp( string key ){
			// Writes the same flag of 1 that OnPurchaseSucesfull writes, so IsInappBought then
			// reports true. Unlike a purchase, it does not run BlockAdsIfInappOwned or raise an
			// event.
			PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.Save();
		}

		public abstract void				ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);
		public abstract void				ShowLeaderboards(LeaderboardTimeScope timeScope);
		public virtual bool				IsAchievementReached(string achievementId){ return false; }
		public abstract void				ReportAchievement(string achievementId, float percent);
		public abstract void				ResetAchievements();
		public abstract void				ShowAchievements();
		public abstract void				ReportScore(int score, string leaderboardId);
		public abstract void				GetWorldRank(string leaderboard);
		public virtual string				GetGameCenterPlayerName(){ return null; }
		public abstract void				InitInapps(string[] keys);
		public abstract void				BuyInapp(string key);
		/// <summary>
		/// No stored value, or any value other than 1, counts as not bought.
		/// </summary>
		public virtual bool				IsInappBought(string key){ return PlayerPrefs.GetInt(key, 0) == 1; }
		public abstract void				DisplayAppInStore(string appId);
		public abstract void				RestoreInapps();
		public abstract void				ShowPopup(string title, string message, string[] buttons);
		public abstract void				ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);
		public abstract void				ShowUpdatePopup();
		public virtual bool				ShowMailComposer(string toAddress, string subject, string text, bool isHTML){ return false; }
		public virtual bool				ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML){ return false; }
		/// <summary>
		/// Returns a null price and a null symbol when no product list exists or no product has
		/// this identifier. Otherwise the first match supplies the formatted or raw price.
		/// </summary>
		public virtual string				GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol){
			InappProduct product = PluginManager.InappProductList == null ? null : PluginManager.InappProductList.Find(p => p.productIdentifier == key);
			priceSymbol = product == null ? null : product.currencySymbol;
			return product == null ? null : getFormattedPrice ? product.formattedPrice : product.price;
		}
		/// <summary>
		/// Built from appId, which holds "default" until something assigns it.
		/// </summary>
		public virtual string				GetAppLink(){ return "https://itunes.apple.com/app/id" + appId; }
		public virtual bool				IsSocialGamingSignedIn(){ return false; }
		public virtual bool				LaunchPropeller(){ return false; }
		public virtual bool				LaunchPropellerAferMatch(int score){ return false; }
		public abstract void				GetChallengeCounts();
		/// <summary>
		/// The base versions report failure, so in this class every ShowAdIfPossible attempt ends
		/// in AdFail until a subclass overrides TryShowAd.
		/// </summary>
		protected virtual bool				TryShowAd(Ad ad){ return false; }
		protected virtual bool				TryShowMoreGames(Ad ad){ return false; }
		
   #endregion
	
	
	#region Callbacks from plugins
	
	
		protected void	OnBackFromBackground(){
			if(BackFromBackgroundEvent!=null)
				BackFromBackgroundEvent();
			
		}
	
		protected void	OnPluginManagerIsReady(){
			Debug.Log("Plugin manager is ready");
			// BlockAdsIfInappOwned runs before listeners are told that the manager is ready.
			BlockAdsIfInappOwned();
			if(PluginManagerIsReadyEvent!=null)
				PluginManagerIsReadyEvent();
		}
	
		protected void	OnDisableAllTouches(){
			if(DisableAllTouchesEvent!=null)
				DisableAllTouchesEvent();
		}
	
	
		protected void	OnEnableAllTouches(){
			if(EnableAllTouchesEvent!=null)
				EnableAllTouchesEvent();
		}
	
		protected void OnGetWorldRankSucesfull(string score){
			if(GetWorldRankSucesfullEvent!=null)
				GetWorldRankSucesfullEvent(score);		
		}
	
		protected void OnGetWorldRankFail(){
			if(GetWorldRankFailEvent!=null)
				GetWorldRankFailEvent();	
		}
		
		protected void OnPurchaseSucesfull(string key){
			// The flag is stored and saved before BlockAdsIfInappOwned runs, so that check can see
			// this purchase, and before listeners are notified.
			PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.Save();
			BlockAdsIfInappOwned();
			if(PurchaseSucesfullEvent!=null)
				PurchaseSucesfullEvent(key);	
		}
		
		protected void OnPurchaseFail(string key){
			if(PurchaseFailEvent!=null)
				PurchaseFailEvent(key);	
		}
		
		protected void OnRestoreInappsSuccesssfull(){
			// Restored purchases go through the same ad-block check, but this method itself writes
			// nothing to PlayerPrefs.
			BlockAdsIfInappOwned();
			if(RestoreInappsSuccessfullEvent!=null)
				RestoreInappsSuccessfullEvent();
		}

		protected void OnRestoreInappsFail(){
			if(RestoreInappsFailEvent!=null)
				RestoreInappsFailEvent();
		}
	
		protected void OnInitInappsSuccessfull(){
			if(InitInappsSuccessfullEvent!=null)
				InitInappsSuccessfullEvent();
		}
		
		protected void OnPropellerFail(){
			if(PropellerFailEvent!=null)
				PropellerFailEvent();
		}

		protected void OnPropellerEndGUI(){
			if(PropellerEndGUIEvent!=null)
				PropellerEndGUIEvent();
		}
		
		protected void OnPropellerStartMatch(){
			if(PropellerStartMatchEvent!=null)
				PropellerStartMatchEvent();
		}
		
		protected void OnPropellerUpdateChallengeCount(int count){
			if(PropellerUpdateChallengeCountEvent!=null)
				PropellerUpdateChallengeCountEvent(count);
		}

	#endregion
	
	#region Events

		public event AdAction UpdatePopupFinnishedEvent;
		
		
		public event AdActionString PopupButtonClickEvent;
		public event AdAction PopupCancelledEvent;
		
		public event AdActionString PromptWithOneFieldFinishedEvent;
		public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
		public event AdAction PromptCancelledEvent;
		
		public event AdActionString  PurchaseSucesfullEvent;
		public event AdActionString  PurchaseFailEvent;
		
		public event AdAction  RestoreInappsSuccessfullEvent;
		public event AdAction  RestoreInappsFailEvent;
		
		public event AdAction  InitInappsSuccessfullEvent;
		
		public event AdAction PropellerFailEvent;
		public event AdAction PropellerEndGUIEvent;
		public event AdAction PropellerStartMatchEvent;
		public event AdActionInt PropellerUpdateChallengeCountEvent;
		
		
		public   void				OnUpdatePopupFinnished(){
			if(UpdatePopupFinnishedEvent!=null)
				UpdatePopupFinnishedEvent();
		}

		public   void				OnPopupClick(string button){
			if(PopupButtonClickEvent!=null)
				PopupButtonClickEvent(button);	
		}

		public   void				OnPopupCancelled(){
			if(PopupCancelledEvent!=null)
				PopupCancelledEvent();
		}

		public   void				OnPomptFinished(string text){
			if(PromptWithOneFieldFinishedEvent!=null)
				PromptWithOneFieldFinishedEvent(text);	
		}

		public   void				OnPomptFinished(string text1, string test2){
			if(PromptWithTwoFieldFinishedEvent!=null)
				PromptWithTwoFieldFinishedEvent(text1,test2);	
		}
	
		public   void				OnPomptCancelled(){
			if(PromptCancelledEvent!=null)
				PromptCancelledEvent();
		}
		
	
	#endregion

	/***************************
	* Additional properties
	***************************/
	
	    protected   				     bool 									isInitialized = false;
	
	    protected   				     bool 									isXMLReaded = false;
	    /// <summary>
	    /// True while RefreshConfig runs; IsXMLReaded also clears it.
	    /// </summary>
	    protected                        bool                                   readingXML = false;
	
	    /// <summary>
	    /// When Blocked at resume time, OnApplicationPause uses up the block with Unblock instead
	    /// of raising BackFromBackgroundEvent.
	    /// </summary>
	    protected 						 Semafor									adShowed = new Semafor();
	    protected 						 bool										bannerShowed;
	    protected 						 bool										moreGamesShowed;
	
	    protected 						 bool										bannerIsVisible = false;
	
	    protected 						 bool										buyingInAppInProgress = false;
	
	    protected 						 bool										gameCenterDisplayed = false;
	    protected    		             bool 										etceteraDisplayed = false;
	
	    /// <summary>
	    /// Set by BlockAllAds and checked by ShowAdIfPossible and ShowMoreGames.
	    /// </summary>
	    protected 						 bool 										blockAllAds  = false;
	
	    protected                     ValvitixPrompt 								valvitixPrompt;
	
	    protected   			      List< PMLocalNotification > 				localNotifications = null;
	
	    /// <summary>
	    /// Seconds between interstitials, overwritten from remoteParameters on each
	    /// ShowAdIfPossible call.
	    /// </summary>
	    protected 						float										delayBetweenAds;
	
	    protected    		         bool 										isLandscape = false;
	
	    protected    		         string 									appId = "default";
	
	    protected    		         float 										xmlUpdateIntervalHours = 6.0f;
	    /// <summary>
	    /// Set by GetNewConfig when a config carries "xmlUrl".
	    /// </summary>
	    protected    		         string 									xmlUrl;
	
	    protected    		         string 									actualVersion = "0.0.0";
	    protected    		         int[] 										actualVersionParts;
	    protected    		         string 									actualVersionOnAppstore;
	    protected    		         int[] 										actualVersionOnAppstoreParts;
	    protected 			         DateTime 									timeOfChangeVersion = DateTime.Now;
		/// <summary>
		/// The base sequence string without the position suffix. EndOfAd and AdFail rebuild
		/// remoteParameters["adSequence"] as this string plus "." and the current index.
		/// </summary>
		protected    		         string 									adSequenceString;
		protected    		         string 									saveAdsSequenceString;
		protected    		         string 									doubleAdsSequenceString;
		protected    		         string 									saveBannersSequenceString;
		protected    		         string 									bannerSequenceString;
		protected    		         string 									moreGamesSequenceString;
		protected    		         string 									updateString;
		protected    	    	     bool										doubleAdsOn = false;
	
		
		/// <summary>
		/// Time.time of the last successful ad, in seconds since startup.
		/// </summary>
		protected 						 float										lastTimeOfShowingAd;
	
		/// <summary>
		/// Failures since AdFail last advanced the sequence; successful shows do not reset it.
		/// </summary>
		protected 						 int 										failCounter;
	
		protected 						 int										failBannerCounter;

		/// <summary>
		/// Also marks whether any ad has been shown, for the delay check.
		/// </summary>
		protected   			      Ad 										lastAd = null;

	
	
	    protected void					EndOfAd(){
				// The stored value is reset to the bare sequence first, so the index is appended
				// once rather than piling up. For example, "a.b.c" becomes "a.b.c.2" when Next
				// reports index 2. If Next throws, the value stays without an index.
				remoteParameters["adSequence"] = adSequenceString;
			try{
				adSequence.Next(); remoteParameters["adSequence"] += "." + adSequence.IndexToRemote;
			}catch(Exception e)
			{Console.WriteLine(getTime()+"#PlatformPluginManager#adSequence: "+e.ToString());}
		}

		/// <summary>
		/// With failCap "3", the third failure since the last advance resets the counter and moves
		/// to the next entry. With the default "0", the first failure already meets the cap, so
		/// every failure advances. Any exception is logged, and failCounter keeps its increment
		/// because that step runs first.
		/// </summary>
		protected void					AdFail(){
			try{
				failCounter++;
				if(failCounter >= remoteParameters["failCap"].ConvertTo<int>())
				{
					failCounter = 0;
					adSequence.Next(); remoteParameters["adSequence"] = adSequenceString + "." + adSequence.IndexToRemote;
				}
			}catch(Exception e)
			{Console.WriteLine(getTime()+"#PlatformPluginManager#AdFail: "+e.ToString());}
			
		}
		/// <summary>
		/// Clears the gate that ShowMoreGames sets and moves to the next entry for the next
		/// request.
		/// </summary>
		protected void					EndOfMoreGames(){
			moreGamesShowed = false;
			moreGamesSequence.Next();
		}

		/// <summary>
		/// Only a RevMob ad can trigger a follow-up, and that follow-up is always the first
		/// Chartboost variant. Without a "RevMob" and a "Chartboost" ad there is no follow-up.
		/// </summary>
		protected void 					ShowDoubleAd(Ad actualAd){
			// doubleAdsOn holds the value ShowAdIfPossible parsed just before this call. The
			// follow-up's result is ignored: it does not touch lastAd, the delay clock or the fail
			// counter.
			if(doubleAdsOn == true && adsProviders.ContainsKey("RevMob") && adsProviders.ContainsKey("Chartboost"))
			{
				// The current ad matches when its ClickToRemote equals that provider's
				// adNameToSend.
				if(actualAd.ClickToRemote == adsProviders["RevMob"].adNameToSend)
				{
					TryShowAd(new Ad(adsProviders["Chartboost"].adName+"."+adsProviders["Chartboost"].adVariants[0]));
				}
			}
		}
	
		
		#region notification methods	
		protected 				     void							ClearLocalNotifications(){
			LocalNotificationCenter.CancelAll();
		}
		/// <summary>
		/// Replaces whatever is scheduled, each notification due its hours from now.
		/// </summary>
		protected 				     void							SetLocalNotifications(List< PMLocalNotification > notifications){
			// Everything is cancelled first, so repeated pauses do not stack duplicate
			// notifications.
			ClearLocalNotifications();
			foreach(PMLocalNotification notification in notifications)
				LocalNotificationCenter.Schedule(DateTime.Now.AddHours(notification.hours), notification.message);
		}
	
		void							LoadDefaultNotification(){
			localNotifications = new List< PMLocalNotification >();
			// A single entry: the away message, due 24 hours after the app goes to the background
			// or quits.
			localNotifications.Add(new PMLocalNotification(MiscTexts.localNotificationAwayMessage, 24));
		}
		/// <summary>
		/// Empty, so the calls from LoadXmlWithName and AllConfigXmlsInterpretation change nothing.
		/// </summary>
		void							LoadNotificationsFromServer(){}
		protected				     void							CheckLaunchAfterNotification(){
			CheckLaunchAfterLocalNotification();
			CheckLaunchAfterRemoteNotification();
		}
		protected 				     void							CheckLaunchAfterLocalNotification(){
			// Each counter is reset after logging, so the same launch is not reported again on a
			// later resume.
			if(LocalNotificationCenter.ReceivedLocal > 0)
			{
				Logger.Log(getTime()+"#PlatformPluginManager#launched after a local notification");
				LocalNotificationCenter.ReceivedLocal = 0;
			}
		}
		protected 				     void							CheckLaunchAfterRemoteNotification(){
			if(LocalNotificationCenter.ReceivedRemote > 0)
			{
				Logger.Log(getTime()+"#PlatformPluginManager#launched after a remote notification");
				LocalNotificationCenter.ReceivedRemote = 0;
			}
		}
		
		#endregion
		
		#region application events
		
		/// <summary>
		/// A resume that follows a false back (an ad or native window sent the app away) is not
		/// reported as back from background.
		/// </summary>
		public virtual	void	OnApplicationPause(bool pause){
			// Going to the background: settings are saved and the reminder is scheduled in case
			// the app is not resumed.
			if(pause)
			{
				SaveXmlParams();
				SetLocalNotifications(localNotifications);
				return;
			}
			// Returning: scheduled reminders are cancelled because the player is back.
			ClearLocalNotifications();
			CheckLaunchAfterNotification();
			if(adShowed.Blocked)
				adShowed.Unblock();
			else
				OnBackFromBackground();
		}
		
		/// <summary>
		/// The same saving and scheduling as a pause, for the case where the app exits without one.
		/// </summary>
		void	OnApplicationQuit(){
			SaveXmlParams();
			SetLocalNotifications(localNotifications);
		}
		
		#endregion
		
		#region XML_things	
		/// <summary>
		/// Adds the six sequence objects and their strings as they are at this moment, so the
		/// string map keeps these values even if a field changes later. Building fresh dictionaries
		/// on each call keeps Add from throwing on a second refresh.
		/// </summary>
		void InitSequences(){		
			adSequences = new Dictionary<string, InteligentAdSequence>();
			adSequences.Add("adSequence", adSequence);
			adSequences.Add("saveAdsSequence", saveAdsSequence);
			adSequences.Add("doubleAdsSequence", doubleAdsSequence);
			adSequences.Add("saveBannersSequence", saveBannersSequence);
			adSequences.Add("bannerSequence", bannerSequence);
			adSequences.Add("moreGamesSequence", moreGamesSequence);
			
			adSequencesStrings = new Dictionary<string, string>();
			adSequencesStrings.Add("adSequence", adSequenceString);
			adSequencesStrings.Add("saveAdsSequence", saveAdsSequenceString);
			adSequencesStrings.Add("doubleAdsSequence", doubleAdsSequenceString);
			adSequencesStrings.Add("saveBannersSequence", saveBannersSequenceString);
			adSequencesStrings.Add("bannerSequence", bannerSequenceString);
			adSequencesStrings.Add("moreGamesSequence", moreGamesSequenceString);
			
			
			bannerSequences = new Dictionary<string, InteligentAdSequence>();
			bannerSequences.Add("saveBannersSequence", saveBannersSequence);
			bannerSequences.Add("bannerSequence", bannerSequence);
			
			bannerSequencesStrings = new Dictionary<string, string>();
			bannerSequencesStrings.Add("saveBannersSequence", saveBannersSequenceString);
			bannerSequencesStrings.Add("bannerSequence", bannerSequenceString);
		}
	
		/// <summary>
		/// The dictionaries are created once and then overwritten key by key, so keys set by a
		/// config but absent here survive a refresh. Each value comes from PlayerPrefs or its
		/// built-in default; "duplicit" is fixed and "deafultVersion" copies actualVersion.
		/// </summary>
		void InitDefaultXmlParams(){
			
			if(localParameters == null)
				localParameters = new Dictionary<string, string>();
			if(remoteParameters == null)
				remoteParameters = new Dictionary<string, string>();
			
			// remote
			remoteParameters["lastUpdate"]			= PlayerPrefs.GetString("lastUpdate", DateTime.Now.ToShortDateString()+" "+DateTime.Now.ToShortTimeString());
			// Read from the PlayerPrefs key "removeAdDelay", the same key SaveXmlParams writes it
			// to.
			remoteParameters["delay"] 				= PlayerPrefs.GetString("removeAdDelay", "03:00:00");
			remoteParameters["duplicit"] 			= "0:10:0";
			remoteParameters["deafultVersion"] 		= actualVersion;
			remoteParameters["version_sekvence"] 	= PlayerPrefs.GetString("actualVersion","0.1a");
			remoteParameters["newVersion"] 		    = PlayerPrefs.GetString("actualVersionOnAppstore","0.1a");
			remoteParameters["delayBetweenAds"] 	= PlayerPrefs.GetString("delayBetweenAds", "00:30:00");
			remoteParameters["doubleAdsOn"] 		= PlayerPrefs.GetString("doubleAdsOn", "false");
			remoteParameters["nextAdIsDoubleAd"] 	= PlayerPrefs.GetString("nextAdIsDoubleAd", "false");
			remoteParameters["expirationTime"] 		= PlayerPrefs.GetString("expirationTime", "24");
			remoteParameters["supportOn"]	 		= PlayerPrefs.GetString("supportOn", "false");
			remoteParameters["installAppFirst"] 	= PlayerPrefs.GetString("installAppFirst", "false");
			remoteParameters["OneAppPerTime"]	 	= PlayerPrefs.GetString("OneAppPerTime", "false");
			remoteParameters["CrossPromoIsOn"] 		= PlayerPrefs.GetString("CrossPromoIsOn", "false");
			remoteParameters["failCap"]             = PlayerPrefs.GetString("failCap", "0");
			remoteParameters["adSequence"]          = PlayerPrefs.GetString("adSequence", "admob.banner.chartboost.banner.inneractive.banner.adcolony");
			remoteParameters["updateTitle"]         = PlayerPrefs.GetString("updateTitle", "Update app");
			remoteParameters["updateMessage"]       = PlayerPrefs.GetString("updateMessage", "The new version is now available");
			remoteParameters["updateButton1"]       = PlayerPrefs.GetString("updateButton1", "Go to App Store");
			remoteParameters["updateButton2"]       = PlayerPrefs.GetString("updateButton2", "Go to Google Play");
			remoteParameters["updateButton3"]       = PlayerPrefs.GetString("updateButton3", "Later");
			remoteParameters["saveAdsSequence"]     = PlayerPrefs.GetString("saveAdsSequence", "admob.admob.admob.admob.inneractive.inneractive.inneractive.chartboost.chartboost.chartboost.adcolony.adcolony.adcolony.adcolony.adcolony");
			remoteParameters["doubleAdsSequence"]   = PlayerPrefs.GetString("doubleAdsSequence", "admob.admob.inneractive.inneractive.chartboost.chartboost.adcolony.adcolony.adcolony");
			remoteParameters["saveBannersSequence"] = PlayerPrefs.GetString("saveBannersSequence", "admob.admob.admob.admob.inneractive.inneractive.inneractive.inneractive.chartboost.chartboost.chartboost.chartboost");
			remoteParameters["bannerSequence"]      = PlayerPrefs.GetString("bannerSequence", "admob.banner.chartboost.banner.inneractive.banner");
			remoteParameters["moreGamesSequence"]   = PlayerPrefs.GetString("moreGamesSequence", "valvitix.moregames");
			remoteParameters["squareRotationInterval"]   = PlayerPrefs.GetString("squareRotationInterval", "23"); 
			remoteParameters["squareRotationTransNum"]       = PlayerPrefs.GetString("squareRotationTransNum", "27");
			remoteParameters["squareDemoMode"]       = PlayerPrefs.GetString("squareDemoMode", "1");
			
			// local
			localParameters["appstoreLang"]         = PlayerPrefs.GetString("appstoreLang", "default");
			localParameters["androidLang"]          = PlayerPrefs.GetString("androidLang", "default");
			// The local copies come from the remote entries just read, so both hold the saved
			// version strings.
			localParameters["actualVersion"] 		= remoteParameters["version_sekvence"];
			localParameters["actualVersionOnAppstore"] 	= remoteParameters["newVersion"];
		}
	
		/// <summary>
		/// Only the keys listed here are written back. The five other sequence strings,
		/// installAppFirst, OneAppPerTime, duplicit and deafultVersion are not saved, so on the
		/// next start they come from whatever PlayerPrefs already holds or from their defaults.
		/// </summary>
		void SaveXmlParams(){
			PlayerPrefs.SetString("appstoreLang", localParameters["appstoreLang"]);
			PlayerPrefs.SetString("androidLang", localParameters["androidLang"]);
			PlayerPrefs.SetString("actualVersion", remoteParameters["version_sekvence"]);
			PlayerPrefs.SetString("actualVersionOnAppstore", remoteParameters["newVersion"]);
			PlayerPrefs.SetString("delayBetweenAds", remoteParameters["delayBetweenAds"]);
			PlayerPrefs.SetString("expirationTime", remoteParameters["expirationTime"]);
			PlayerPrefs.SetString("lastUpdate", remoteParameters["lastUpdate"]);
			PlayerPrefs.SetString("removeAdDelay", remoteParameters["delay"]);
			PlayerPrefs.SetString("doubleAdsOn", remoteParameters["doubleAdsOn"]);
			PlayerPrefs.SetString("nextAdIsDoubleAd", remoteParameters["nextAdIsDoubleAd"]);
			PlayerPrefs.SetString("supportOn", remoteParameters["supportOn"]);
			PlayerPrefs.SetString("CrossPromoIsOn", remoteParameters["CrossPromoIsOn"]);
			// for filling ads queue
			PlayerPrefs.SetString("failCap", remoteParameters["failCap"]);
			PlayerPrefs.SetString("adSequence", remoteParameters["adSequence"]);
			PlayerPrefs.SetString("updateTitle", remoteParameters["updateTitle"]);
			PlayerPrefs.SetString("updateMessage", remoteParameters["updateMessage"]);
			PlayerPrefs.SetString("updateButton1", remoteParameters["updateButton1"]);
			PlayerPrefs.SetString("updateButton2", remoteParameters["updateButton2"]);
			PlayerPrefs.SetString("updateButton3", remoteParameters["updateButton3"]);
			PlayerPrefs.SetString("squareRotationInterval", remoteParameters["squareRotationInterval"]);
			PlayerPrefs.SetString("squareRotationTransNum", remoteParameters["squareRotationTransNum"]);
			PlayerPrefs.SetString("squareDemoMode", remoteParameters["squareDemoMode"]);
		}
		
		void InitXmlConfig(string configUrl){
			// The sequences and defaults must exist before the config is read, because
			// LoadXmlWithName interprets it straight away.
			InitSequences();	
			InitDefaultXmlParams();
						LoadXmlWithName(configUrl);
		}
	
		void InitXmlConfig(){
			InitSequences();	
			InitDefaultXmlParams();
                        // Two configs in a fixed order, and the later drain interprets each of
                        // them a second time. Because the stack pops last-first, the config loaded
                        // first is applied last and wins any key that both set.
                        LoadXmlWithName("xml.config.valvitix");
            LoadXmlWithName("xml.config.test");
		}
		
		/// <summary>
		/// A key missing from the config usually keeps its current value. Six keys instead fall
		/// back: version_sekvence, newVersion, doubleAdsOn, nextAdIsDoubleAd, supportOn and
		/// adSequence. For example, a config without "doubleAdsOn" turns double ads off.
		/// </summary>
		void GetNewConfig(Dictionary< string , string > config){
			try{
				string value;
				if(config.TryGetValueAndConvertTo<string>("lastUpdate", out value)){ remoteParameters["lastUpdate"] = value; }
				if(config.TryGetValueAndConvertTo<string>("delay", out value)){ remoteParameters["delay"] = value; }
				
				
				if(config.TryGetValueAndConvertTo<string>("version_sekvence", out value)){
					remoteParameters["version_sekvence"] = value;
				}else{
					remoteParameters["version_sekvence"] = actualVersion;
				}
				
				if(config.TryGetValueAndConvertTo<string>("newVersion", out value)){
					remoteParameters["newVersion"] = value;
				}else{
					remoteParameters["newVersion"] = localParameters["actualVersionOnAppstore"];
				}
				
				if(config.TryGetValueAndConvertTo<string>("delayBetweenAds", out value)){ remoteParameters["delayBetweenAds"] = value; }
				
				
				if(config.TryGetValueAndConvertTo<string>("expirationTime", out value)){ remoteParameters["expirationTime"] = value; }
				
				if(config.TryGetValueAndConvertTo<string>("doubleAdsOn", out value)){
					remoteParameters["doubleAdsOn"] = value;
				}else{
					remoteParameters["doubleAdsOn"] = "False";
				}
				
				if(config.TryGetValueAndConvertTo<string>("nextAdIsDoubleAd", out value)){
					remoteParameters["nextAdIsDoubleAd"] = value;
				}else{
					remoteParameters["nextAdIsDoubleAd"] = "False";
				}
				
				if(config.TryGetValueAndConvertTo<string>("supportOn", out value)){
					remoteParameters["supportOn"] = value;
				}else{
					remoteParameters["supportOn"] = "True";
				}
				
				// for filling ads queue
				if(config.TryGetValueAndConvertTo<string>("failCap", out value)){ remoteParameters["failCap"] = value; }
				if(config.TryGetValueAndConvertTo<string>("adSequence", out value)){
					remoteParameters["adSequence"] = value;
					// The full received value, index included, goes into remoteParameters.
					// adSequenceString keeps the form returned by WithoutIndex, which EndOfAd and
					// AdFail append to.
					adSequenceString = WithoutIndex(value);
				}else{
					// Without the key, the stored value drops any index suffix and reverts to the
					// base string.
					remoteParameters["adSequence"] = adSequenceString;
				}
				if(config.TryGetValueAndConvertTo<string>("updateTitle", out value)){ remoteParameters["updateTitle"] = value; }
				if(config.TryGetValueAndConvertTo<string>("updateMessage", out value)){ remoteParameters["updateMessage"] = value; }
				if(config.TryGetValueAndConvertTo<string>("updateButton1", out value)){ remoteParameters["updateButton1"] = value; }
				if(config.TryGetValueAndConvertTo<string>("updateButton2", out value)){ remoteParameters["updateButton2"] = value; }
				if(config.TryGetValueAndConvertTo<string>("updateButton3", out value)){ remoteParameters["updateButton3"] = value; }
				if(config.TryGetValueAndConvertTo<string>("squareRotationInterval", out value)){ remoteParameters["squareRotationInterval"] = value; }
				if(config.TryGetValueAndConvertTo<string>("squareRotationTransNum", out value)){ remoteParameters["squareRotationTransNum"] = value; }
				if(config.TryGetValueAndConvertTo<string>("squareDemoMode", out value)){ remoteParameters["squareDemoMode"] = value; }
				// xmlUrl is kept only in the field; it is not mirrored into remoteParameters or
				// PlayerPrefs.
				if(config.TryGetValueAndConvertTo<string>("xmlUrl", out value)){ xmlUrl = value; }
			}catch(Exception e){
				// An exception stops the remaining keys, so values after the failing one are left
				// as they were.
				Console.WriteLine(getTime()+"#PlatformPluginManager#GetNewConfig: "+e.ToString());
				}
		}
		
		void LoadXmlWithName(string xmlName){
			// ".xml" is appended to the name. A readable config is pushed and interpreted at once;
			// an unreadable one is still pushed, as null.
			xmlConfigs.Push(PluginManager.readXml(xmlName+".xml"));
			if(xmlConfigs.Peek() != null)
			{
				LoadNotificationsFromServer();
				ConfigXmlInterpretation(xmlConfigs.Peek());
			}
			else if(remoteParameters["lastUpdate"] != "fail" && remoteParameters["delay"] != "fail" && remoteParameters["duplicit"] != "fail")
			{
				DateTime lastUpdate = DateTime.Now;
				if(DateTime.TryParse(remoteParameters["lastUpdate"], out lastUpdate))
				{
					TimeSpan delay;
					if(TimeSpan.TryParse(remoteParameters["delay"], out delay))
					{
						if(DateTime.Now >= lastUpdate + delay)
						{
							OnApplicationFocus(true);
						}
					}else{
						Console.WriteLine(getTime()+"#PlatformPluginManager#delay parse fail");
					}
				}else{
					Console.WriteLine(getTime()+"#PlatformPluginManager#dev parse fail");
				}
			}
			else
			{
				// Reached when any of the three entries holds "fail".
				ConfiXmlReadFail();
			}
		}
		
		void AllConfigXmlsInterpretation(){
			// Empties the stack, so each refresh starts from nothing; entries are taken last
			// pushed first.
			while(xmlConfigs.Count != 0)
			{	
				LoadNotificationsFromServer();
				// A config that could not be read was pushed as null.
				Dictionary< string , string > config = xmlConfigs.Pop();
				if(config != null)
					ConfigXmlInterpretation(config);
			}
		}
		
		/// <summary>
		/// Only keys that name one of the six sequences count. Each matching value replaces the
		/// saved string and reloads that sequence, and a reload that throws is logged while the
		/// loop goes on.
		/// </summary>
		void LoadSequnecesStrings(Dictionary< string , string > config){
			try{
				foreach(KeyValuePair<string, string> seq in config)
					if(adSequencesStrings.ContainsKey(seq.Key))
			{
						adSequencesStrings[seq.Key] = config[seq.Key];
					try{
						adSequences[seq.Key].LoadAdSequence(config[seq.Key]);
					}catch(Exception e){
						Console.WriteLine(getTime()+"#PlatformPluginManager#SequenceRload: "+e.ToString());
					}
				}
			}catch(ArgumentNullException){}
		}
		
		/// <summary>
		/// Copies values into PublicConfig only for keys it already declares. Strings are copied as
		/// they are, and floats only when float.TryParse succeeds, so a bad number leaves the
		/// previous value. A key declared in both tables updates both.
		/// </summary>
		void LoadPublicConfig(Dictionary< string , string > config){
			try{
				foreach(KeyValuePair<string, string> pair in config)
				{
					if(PublicConfig.instance.stringVariables.ContainsKey(pair.Key))
					{
						PublicConfig.instance.stringVariables[pair.Key] = pair.Value;
					}
					if(PublicConfig.instance.floatVariables.ContainsKey(pair.Key))
					{
						float val;
						if(float.TryParse(pair.Value, out val))
						{
							PublicConfig.instance.floatVariables[pair.Key] = val;
						}
					}
				}
			}catch(ArgumentNullException)
			{Console.WriteLine(getTime()+"#PlatformPluginManager#LoadPublicConfig");}
		}
		
		/// <summary>
		/// GetNewConfig sets the plain settings and adSequenceString first, the sequences are
		/// reloaded next, and weights are applied after that, to whatever adSequence references at
		/// that point.
		/// </summary>
		void ConfigXmlInterpretation(Dictionary< string , string > config){
			GetNewConfig(config);			
			LoadSequnecesStrings(config);			
			AdsWeightInterpretation(config);			
			LoadPublicConfig(config);
		}
		
		/// <summary>
		/// Every key whose value converts to a float is taken as a weight, not only ad keys, so
		/// numeric settings such as "failCap" also land in adsWeights. The listed exception types
		/// are skipped silently and others are logged. The whole table, not only this config's
		/// part, is then reapplied.
		/// </summary>
		void AdsWeightInterpretation(Dictionary< string , string > config){
			foreach(KeyValuePair<string, string> weight in config)
			{
				try{
					adsWeights[weight.Key] = weight.Value.ConvertTo<float>();
				}catch(ArgumentNullException){
					
				}catch(ArgumentException){
					
				}catch(FormatException){
					
				}catch(OverflowException){
					
				}catch(Exception e){
					Console.WriteLine(getTime()+"#PlatformPluginManager#AdsWeightInterpretation exception: "+e.ToString());
				}
			}
			UpdateWeights();
		}
		
		void UpdateWeights(){
			foreach(KeyValuePair<string , float> pair in adsWeights)
			{
				UpdateWeight(pair.Key, pair.Value);
			}
		}
		
		void UpdateWeight(string ad, float weight){
			// Each of the two targets has its own try, so a failure in one still lets the other
			// update.
			try
			{
				LogAdsiOS.Log("update ad weight "+ad);
				adSequence.UpdateAdWeight(ad, weight);
			}catch(Exception e)
			{Console.WriteLine(getTime()+"#PlatformPluginManager#UpdateWeight: "+e.ToString());}
			try
			{
				// The key is split on dots: "name.variant" with weight 0.5 sets
				// adsProviders["name"].adVariantsWeights["variant"] to 0.5. A key with no dot, or
				// an unknown provider, throws and is logged.
				adsProviders[ad.Split(new Char[]{'.'})[0]].adVariantsWeights[ad.Split(new Char[]{'.'})[1]] = weight;
			}catch(Exception e)
			{Console.WriteLine(getTime()+"#PlatformPluginManager#UpdateWeight: "+e.ToString());}
			
		}
		
		#region Fail XML interpretation
		
		void ConfiXmlReadFail(){
			// Recomputes lastUpdate from a fixed 10-minute span and the saved delay and saves it.
			// It then reinterprets remoteParameters itself as a config, which keeps the current
			// settings while reloading sequences and weights.
			TimeSpan duplicit = TimeSpan.Parse("0:10:0");
			// Now minus (now plus delay) is the negative of the delay: a delay worth 3 hours gives
			// about minus 3 hours.
			TimeSpan delay = DateTime.Now - DateTime.Now.AddSeconds(remoteParameters["delay"].TimeSpanFromString().TotalSeconds);
			LogAdsiOS.Log(delay.Days+"  "+delay.Hours+" : "+delay.Minutes+" : "+delay.Seconds);
			// Subtracting that negative span adds it, so with a 3-hour delay lastUpdate becomes
			// about now plus 3 hours 10 minutes, written as a short date and time.
			remoteParameters["lastUpdate"] = (
				DateTime.Now.AddSeconds(duplicit.TotalSeconds) - delay
				).ToShortDateString()+" "+((
				DateTime.Now.AddSeconds(duplicit.TotalSeconds) - delay
				).ToShortTimeString());
			LogAdsiOS.Log("conf xml read fail:\n"
				+"remoteParameters[lastUpdate] "+remoteParameters["lastUpdate"]+"\n"
				+"timeSpan "+remoteParameters["delay"].TimeSpanFromString().TotalSeconds+"\n"
				+"all "+DateTime.Parse(remoteParameters["lastUpdate"]).ToShortDateString()+" "+DateTime.Parse(remoteParameters["lastUpdate"]).ToShortTimeString()+"\n");
				// Saved at once, ahead of the next SaveXmlParams call.
				PlayerPrefs.SetString("lastUpdate", remoteParameters["lastUpdate"]);
				ConfigXmlInterpretation(remoteParameters);
		}
		
		#endregion
		
		#endregion


	#region Chinese Square

	/// <summary>
	/// The adType argument is ignored; any finished interactive ad clears the flag.
	/// </summary>
	private void interactiveAdWasFinished(string adType){
		isInteractiveAdActive = false;
	}
	
	#endregion
	

	
}
