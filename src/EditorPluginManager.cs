/*
 * Stands in for the platform plugin manager inside the editor. Initialize adds EmptyAdProvider
 * components: one for each ad tag, one for house ads and one for interstitials. It hooks their
 * events to the base class callbacks and hands the tag map to every PlatformPluginObject. A banner
 * is picked from the ValvitixBanner tags, filtered by the forced network, and rotated through
 * ValvitixBanner.SequenceIndex; every fullscreen ad goes to the single interstitial provider.
 * Popups and prompts are drawn as OnGUI windows, and their button presses call the base class
 * callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditorPluginManager : PlatformPluginManager {

	/// <summary>
	/// Set by TryShowAd to the ad last handed to the interstitial provider.
	/// </summary>
	protected Ad actualAd;
	
	/// <summary>
	/// Set by ShowBanner to the wrapper of the banner chosen last.
	/// </summary>
	protected Ad actualBanner;

	/// <summary>
	/// These flags make OnGUI draw the prompt or the popup window; a button press clears them.
	/// </summary>
	private bool promptActive;
	private bool alertActive;
	
	private string title;
	private string message;
	private string[] buttons;
	private string[] placeholders;
	
	// Prompt text and the autocomplete answer
	private string text;
	/// <summary>
	/// Edited in a two-field prompt and reused by an autocomplete prompt.
	/// </summary>
	private string userName;
	private string userMail;
	
	// Timers in microseconds
	public float UIUpdateTime;
	public float UIBannerTimeSecond;
	public float updateTime;
	private int UIUpdateCount;
	private float UIBannerTime;
	private float UINextUpdateTime;
	private int AdsUpdateCount;
	private float AdsNextUpdateTime;
	
	// Banner tags in the order they are shown, filled by UpdateBannerSequence
	private new string[] bannerSequence;
	
	/// <summary>
	/// Returned, wrapped in a new Ad, for any tag on the house-ads network.
	/// </summary>
	private IAdsProvider adProvider;
	/// <summary>
	/// The single provider behind both fullscreen Ad entries and every TryShowAd call.
	/// </summary>
	private IAdsProvider interstialAdProvider;
	
	/// <summary>
	/// Holds one inactive entry per button tag after InitParams.
	/// </summary>
	private Dictionary<string, ValvitixButtonParams> buttonsParameters;
	
	// Providers by ValvitixBanner tag, filled by InitProviders
	private Dictionary<string, IAdsProvider> tagProviders;

    #region Events

	/// <summary>
	/// Runs from Start, independent of Initialize.
	/// </summary>
	private void Start() {
		InitParams();
	}
	
	private void Update() {
	
	}
	
	#endregion

	#region Initialization
	
	public override void Initialize() {
		Debug.Log("Editor: initialized");
		
		// Init providers
		InitProviders();
		
		// Base setcond time timer
		UIUpdateCount = (int)(UIUpdateTime * 1000000);
		// Each public time is multiplied by 1,000,000; the two counts are truncated to int, so
		// updateTime 0.25 gives AdsUpdateCount 250000, while UIBannerTime stays a float.
		UIBannerTime = UIBannerTimeSecond * 1000000;
		UINextUpdateTime = 0;
		
		AdsUpdateCount = (int)(updateTime * 1000000);
		AdsNextUpdateTime = 0;
		
		// Providers and timers are set up before the base initialisation runs.
		base.Initialize();
	}
	
	public override void ShowBanner(BannerParameters bannerParameters) {
		Debug.Log("EditorMode: ShowBanner without variants");
		// A blocked call returns without raising the not-shown event.
		if (blockAllAds)
			return;
		
		bool result;
		string tag;
		
		Dictionary<string, BannerValvitix> banners = new Dictionary<string, BannerValvitix>();
		string[] tags = bannerParameters.BannerTags;
		// A tag with no banner definition is skipped; a tag listed twice throws when it is added
		// to the dictionary a second time.
		for (int i = 0; i < tags.Length; i++) {
			tag = tags[i];
			BannerValvitix banner = ValvitixBanner.GetBannerWithTag(tag);
			if (banner == null)
				continue;
			
			// Main keeps banners whose main network is Admob, Reserve keeps those whose reserve
			// network is Admob, and None keeps every banner; any other ForcedNetwork value keeps
			// none.
			if (bannerParameters.ForcedNetwork == ForcedNetworkType.Main && banner.network == ValvitixBanner.BannerNetwork.Admob) {
				banners.Add(tag, banner);
			} else if (bannerParameters.ForcedNetwork == ForcedNetworkType.Reserve && banner.reserveNetwork == ValvitixBanner.BannerNetwork.Admob) {
				banners.Add(tag, banner);
			} else if (bannerParameters.ForcedNetwork == ForcedNetworkType.None) {
				banners.Add(tag, banner);
			}
		}
		if (banners.Count == 0) {
			OnBannerIsNotShown();
			return;
		}

		int index;
		int count = banners.Count;
		UpdateBannerSequence(new List<string>(banners.Keys).ToArray(), count, bannerParameters.PromotionChance);
		
		// The sequence rotates through the kept tags: with 3 of them and SequenceIndex 7, index is
		// 7 % 3 = 1, the second tag.
		index = (ValvitixBanner.SequenceIndex % bannerSequence.Length);
		tag = bannerSequence[index];
		
		// The sequence holds only the filtered banners.
		BannerValvitix selectedBanner = banners[tag];
		
		// Only HouseAds changes the lookup, so the reserve network is tried only when the main one
		// is not HouseAds and the tag has no provider.
		actualBanner = GetObjectWithTag(tag, selectedBanner.network);
		if(actualBanner == null)
			actualBanner = GetObjectWithTag(tag, selectedBanner.reserveNetwork);
		
		// SequenceIndex advances only after a banner is shown, so a failed show retries the same
		// slot next time.
		result = actualBanner.ShowBanner(bannerParameters);
		if (!result)
			OnBannerIsNotShown();
		else
			ValvitixBanner.SequenceIndex++;
	}
	
	public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters) {
		Debug.Log("EditorMode: ShowBanner with variant " + bannerVariant);
		
		// The variant is only logged; the banner is chosen exactly as ShowBanner chooses it.
		ShowBanner(bannerParameters);
	}
	
	public override void HideBanner() {

        Ad banner;
		// Each tag hides both its tag provider and the shared house-ads provider, so the house-ads
		// provider is asked once per tag.
		foreach (string tag in ValvitixBanner.BannerTags) {
			banner = GetObjectWithTag(tag, ValvitixBanner.BannerNetwork.Admob);
			if(banner != null) {
				banner.HideBanner();
			}
			banner = GetObjectWithTag(tag, ValvitixBanner.BannerNetwork.HouseAds);
			if(banner != null) {
				banner.HideBanner();
			}
		}
	}
	
	public override void BlockAllAds() {
		base.BlockAllAds();
		OnFalseBackFromBackground();
	}

	public override void UnlockAllAds() {
		base.UnlockAllAds();
	}
	
	// The editor has no game center, store or Propeller: calls are logged and the ones that
	// expect a result fail.
	
	public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope) {
		Debug.Log("EditorMode: ShowLeaderboard " + leaderboardId + " " + timeScope);
	}
	
	public override void ShowLeaderboards(LeaderboardTimeScope timeScope) {
		Debug.Log("EditorMode: ShowLeaderboards " + timeScope);
	}
	
	public override void ReportAchievement(string achevemenetId, float percent) {
		Debug.Log("EditorMode: ReportAchievement " + achevemenetId + " " + percent);
	}
	
	public override void ResetAchievements() {
		Debug.Log("EditorMode: ResetAchievements");
	}
	
	public override void ShowAchievements() {
		Debug.Log("EditorMode: ShowAchievements");
	}
	
	public override void ReportScore(int score, string leaderboardId) {
		Debug.Log("EditorMode: ReportScore " + score + " " + leaderboardId);
	}
	
	public override void GetWorldRank(string leaderboard) {
		Debug.Log("EditorMode: GetWorldRank " + leaderboard);
		// The failure is raised before the call returns, so fail handlers run synchronously inside
		// it; BuyInapp, RestoreInapps and the Propeller calls work the same way.
		OnGetWorldRankFail();
	}
	
	public override void InitInapps(string[] keys) {
		Debug.Log("EditorMode: InitInapps");
	}
	
	public override void BuyInapp(string key) {
		Debug.Log("EditorMode: BuyInapp " + key);
		OnPurchaseFail(key);
	}
	
	public override void DisplayAppInStore(string appId) {
		Debug.Log("EditorMode: DisplayAppInStore " + appId);
	}
	
	public override void RestoreInapps() {
		Debug.Log("EditorMode: RestoreInapps");
		OnRestoreInappsFail();
	}
	
	public override bool LaunchPropeller() {
		Debug.Log("EditorMode: LaunchPropeller");
		OnPropellerFail();
		return false;
	}
	
	public override bool LaunchPropellerAferMatch(int score) {
		Debug.Log("EditorMode: LaunchPropellerAferMatch " + score);
		OnPropellerFail();
		return false;
	}
	
	public override bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML) {
		Debug.Log("EditorMode: ShowMailComposer " + toAddress + " " + subject);
		return false;
	}
	
	public override bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML) {
		Debug.Log("EditorMode: ShowMailComposerWithAttachment " + attachmentFilename + " " + toAddress + " " + subject);
		return false;
	}
	
	protected override bool TryShowAd(Ad ad) {
		Debug.Log("EditorMode: ShowAd " + ad.Name);
		// The ad's own provider is not used; every fullscreen ad is routed to
		// interstialAdProvider, which answers through EndOfAd or AdFail.
		actualAd = ad;
		return interstialAdProvider.ShowAd();
	}
	
	protected override bool TryShowMoreGames(Ad ad) {
		Debug.Log("EditorMode: ShowMoreGames " + ad.Name);
		// InitProviders always registers Tag_MoreGames, so the lookup succeeds once Initialize has
		// run; before that tagProviders is null.
		return tagProviders[ValvitixBanner.Tag_MoreGames].ShowMoreGames();
	}
	
	public override void ShowPopup(string title, string message, string[] buttons) {
		Debug.Log("ShowPopup:(" + title + ") (" + message + ") " + buttons);
		this.title = title;
		this.message = message;
		this.buttons = buttons;
		// The popup stays drawn by OnGUI until one of its buttons is pressed.
		alertActive = true;
	}
	
	/**
	 *	Prompt.
	 */
	public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete) {
		Debug.Log("ShowPrompt: (" + title + ") (" + message + ") " + placeHolders + " aut: " + autocomplete);
		this.title = title;
		this.message = message;
		
		if (autocomplete) {
			// Finishes at once with name and mail joined by a space: userName "x" and userMail "y"
			// give "x y", and with both unset the text is a single space.
			text = string.Format(userName + " " + userMail);
			OnPomptFinished(text);
		} else {
			this.placeholders = placeHolders;
			// The window opens on the next OnGUI pass; the result is sent from Prompt when a
			// button is pressed.
			promptActive = true;
		}
	}
	
	/**
	 *	Ask user to update game.
	 */
	public override void ShowUpdatePopup() {
		Debug.Log("Showing update popup");
		// The update popup always has three buttons, all taken from remote parameters.
		ShowPopup(remoteParameters["updateTitle"], remoteParameters["updateMessage"], new string[] { remoteParameters["updateButton1"], remoteParameters["updateButton2"], remoteParameters["updateButton3"] });
	}
	
	/**
	 *	Request challenge count.
	 */
	public override void GetChallengeCounts() {
		Debug.Log("EditorMode: GetChallengeCounts");
		OnPropellerFail();
	}
	
	/**
	 *	Event from banner.
	 */
	public void OnBannerHide() {
		OnFalseBackFromBackground();
	}
	
	/**
	 *	Event from banner.
	 */
	public void OnBannerIsNotShown() {
		Debug.Log("EditorMode: banner is not shown");
		OnFalseBackFromBackground();
	}
	
	/**
	 *	Init providers.
	 */
	private void InitProviders() {
		// Inside this method, adsProviders alone means this local tag map, while this.adsProviders
		// is the inherited fullscreen map; the child objects receive the local one.
		Dictionary<string, IAdsProvider> adsProviders = new Dictionary<string, IAdsProvider>();

		// Init providers for tags
		
		InitProvider(ValvitixBanner.Tag_Banner_CommonList, ValvitixBanner.InterestitialProvider.AG, adsProviders);
		InitProvider(ValvitixBanner.Tag_Banner_Cycling, ValvitixBanner.InterestitialProvider.Leadbolt, adsProviders);
		InitProvider(ValvitixBanner.Tag_Interstitial_GameLose, ValvitixBanner.InterestitialProvider.Vungle, adsProviders);
		InitProvider(ValvitixBanner.Tag_Interstitial_GameWin, ValvitixBanner.InterestitialProvider.Revmob, adsProviders);
		InitProvider(ValvitixBanner.Tag_Interstitial_MainMenu, ValvitixBanner.InterestitialProvider.Revmob, adsProviders);
		InitProvider(ValvitixBanner.Tag_Interstitial_SuccesInapp, ValvitixBanner.InterestitialProvider.Revmob, adsProviders);
		InitProvider(ValvitixBanner.Tag_MoreGames, ValvitixBanner.InterestitialProvider.AdMob, adsProviders);

        // Init providers
		adProvider = gameObject.AddComponent<EmptyAdProvider>();
		// The house-ads provider only has its FalseBackFromBackground and BannerHide events
		// subscribed.
		adProvider.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
		adProvider.BannerHideEvent += OnBannerHide;
		adProvider.Initialize(transform, new string[0]);
		foreach (IAdsProvider provider in adsProviders.Values) {
			if (provider != null) {
				provider.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
				provider.EndOfMoreGamesEvent += EndOfMoreGames;
				provider.BannerHideEvent += OnBannerHide;
				provider.BannerIsNotShownEvent += OnBannerIsNotShown;
				// Each provider's Initialize starts its own timed coroutine, so the random
				// failures each tag provider reports reach OnFalseBackFromBackground.
				provider.Initialize(transform, new string[0]);
			}
		}
		tagProviders = adsProviders;
		
		interstialAdProvider = gameObject.AddComponent<EmptyAdProvider>();
		interstialAdProvider.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
		interstialAdProvider.EndOfAdEvent += EndOfAd;
		interstialAdProvider.AdFailEvent += AdFail;
		interstialAdProvider.Initialize(transform, new string[0]);
		
		// The fullscreen ads of every network, the two of the double ad among them
		this.adsProviders = new Dictionary<string, Ad>();
		// Both fullscreen entries share interstialAdProvider; only the second gets an ad variant
		// list.
		this.adsProviders.Add("RevMob", new Ad("revmob", interstialAdProvider, true));
		this.adsProviders.Add("Chartboost", new Ad("chartboost", interstialAdProvider, true));
		this.adsProviders["Chartboost"].adVariants = new string[] { "interstitial" };
		
		// Init objects with providers
		
		PlatformPluginObject[] objects; 
		// GetComponentsInChildren also returns components on this GameObject itself and skips
		// inactive ones.
		objects = GetComponentsInChildren<PlatformPluginObject>();
		foreach (PlatformPluginObject cachedObject in objects) {
			cachedObject.Initialize(adsProviders);
		}
	}
	
	private void InitProvider(string tag, ValvitixBanner.InterestitialProvider providerName, Dictionary<string, IAdsProvider> adsProviders) {
		IAdsProvider provider = null;
			
		// Each listed provider name adds its own EmptyAdProvider component to this GameObject; a
		// name not listed adds nothing.
		switch (providerName) {
		case ValvitixBanner.InterestitialProvider.AdMob:
			provider = gameObject.AddComponent<EmptyAdProvider>();
			break;
		case ValvitixBanner.InterestitialProvider.AG:
			provider = gameObject.AddComponent<EmptyAdProvider>();
			break;
		case ValvitixBanner.InterestitialProvider.Revmob:
			provider = gameObject.AddComponent<EmptyAdProvider>();
			break;
		case ValvitixBanner.InterestitialProvider.Vungle:
			provider = gameObject.AddComponent<EmptyAdProvider>();
			break;
		case ValvitixBanner.InterestitialProvider.Chartboost:
			provider = gameObject.AddComponent<EmptyAdProvider>();
			break;
		case ValvitixBanner.InterestitialProvider.Leadbolt:
			provider = gameObject.AddComponent<EmptyAdProvider>();
			break;
		}
		
		// A tag passed twice throws on Add.
		if(provider != null)
			adsProviders.Add(tag, provider);
	}
	
	/**
	 *	Ad object for the tag on the given network.
	 */
	private Ad GetObjectWithTag(string tag, ValvitixBanner.BannerNetwork network) {
		IAdsProvider provider;
		// Any network other than HouseAds looks the tag up in tagProviders without using the
		// network value; each call wraps the provider in a new Ad.
		if (network == ValvitixBanner.BannerNetwork.HouseAds)
			return new Ad(adProvider);
		if (tagProviders.TryGetValue(tag, out provider))
			return new Ad(provider);
		return null;
	}
	
	/**
	 *	Fill the banner sequence with the tags.
	 */
	private void UpdateBannerSequence(string[] tags, int count, float promotionChance) {
		// count must not exceed tags.Length or Array.Copy throws; ShowBanner passes exactly the
		// length, so the sequence holds the filtered tags in dictionary key order.
		bannerSequence = new string[count];
		System.Array.Copy(tags, bannerSequence, count);
	}
	
	private void InitParams() {
		// Clearing keeps the same dictionary rather than making a new one; a duplicate button tag
		// would throw on Add.
		if (buttonsParameters == null) {
			buttonsParameters = new Dictionary<string, ValvitixButtonParams>();
		} else {
			buttonsParameters.Clear();
		}
		
		ValvitixButtonParams button;
		foreach (string tag in ValvitixButtons.ButtonTags) {
			button = new ValvitixButtonParams();
			button.Active = false;
			
			buttonsParameters.Add(tag, button);
		}
	}

    #endregion

    #region GUI

    /**
	 *	Test GUI.
	 */
	private void OnGUI() {
		GUI.skin.label.fontSize = 75;
		GUI.skin.box.fontSize = 75;
		GUI.skin.window.fontSize = 75;
		GUI.skin.button.fontSize = 75;
		
		if (promptActive) {
			// The window is centred at a fixed 1000 by 600 size: on a 1920 by 1080 screen its
			// corner is at 460, 240.
			GUI.Window(0, new Rect(Screen.width/2 - 500, Screen.height/2 - 300, 1000, 600), Prompt, "Venture Mail");
		}
		
		if (alertActive) {
			GUI.Window(0, new Rect(Screen.width/2 - 500, Screen.height/2 - 300, 1000, 600), Alert, "Venture");
		}
	}
	
	/**
	 *	Test prompt. 
	 */
	private void Prompt (int windowID) {
		string[] originalButtons;
		if (buttons != null) {
			// Buttons left from the last ShowPopup are appended after the placeholders, and every
			// entry becomes a button: placeholders {"Name","Mail"} with popup buttons {"OK"} give
			// three buttons.
			originalButtons = new string[placeholders.Length + buttons.Length];
	        placeholders.CopyTo(originalButtons, 0);
	        buttons.CopyTo(originalButtons, placeholders.Length);
		} else {
			originalButtons = placeholders;
		}
		
		GUILayout.Space(70);
		// A two-field prompt asks for name and mail.
		if (placeholders.Length > 1) {
			userName = GUILayout.TextArea(userName, GUILayout.ExpandHeight(true));
			userMail = GUILayout.TextArea(userMail, GUILayout.ExpandHeight(true));
		} else {
			text = GUILayout.TextArea(text, GUILayout.ExpandHeight(true));
		}
		GUILayout.Space(70);
		GUILayout.BeginHorizontal();
		GUILayout.Space(70);
		
		foreach(string button in originalButtons) {
			if (GUILayout.Button(button)) {
				// Every button, whatever its label, finishes the prompt with the current field
				// values.
				if (placeholders.Length > 1)
					OnPomptFinished(userName, userMail);
				else
					OnPomptFinished(text);
				promptActive = false;
			}
			GUILayout.Space(70);
		}
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button("Cancel")) {
			// Cancel reports through OnPomptCancelled and sends no field values.
			OnPomptCancelled();
			promptActive = false;
		}
		GUILayout.Space(70);
		GUILayout.EndHorizontal();
		GUILayout.Space(70);
	}
	
	/**
	 *	Test alert.
	 */
	private void Alert (int windowID) {
		GUILayout.Space(70);		
		GUILayout.Box(message, GUILayout.ExpandHeight(true));
		GUILayout.Space(70);
		GUILayout.BeginHorizontal();
		GUILayout.Space(70);
		
		foreach (string button in buttons) {
			if (GUILayout.Button(button)) {
				// Each button sends its own label to OnPopupClick and closes the popup.
				OnPopupClick(button);
				alertActive = false;
			}
			GUILayout.Space(70);
		}
		
		GUILayout.EndHorizontal();
		GUILayout.Space(70);
	}

    #endregion
}
