using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;

public class IOSPluginManager : PlatformPluginManager
{
    Dictionary<string, string[]> providerKey = new Dictionary<string, string[]>
    {
        {"MoPubProvider", new string[] {""}},
        {"MdotMProvider", new string[] {"YOUR_MDOTM_APP_ID"}},
        {"RevmobProvider", new string[] {"YOUR_REVMOB_APP_ID_1", 
                                         "YOUR_REVMOB_APP_ID_2", 
                                         "YOUR_REVMOB_APP_ID_3", 
                                         "YOUR_REVMOB_APP_ID_4", 
                                         "YOUR_REVMOB_APP_ID_5"}},
        {"AppLovinProvider", new string[] {"YOUR_APPLOVIN_SDK_KEY"}},
        {"PlayHavenProvider", new string[] {"YOUR_PLAYHAVEN_TOKEN_1", 
                                            "YOUR_PLAYHAVEN_TOKEN_2", 
                                            "YOUR_PLAYHAVEN_TOKEN_3"}},
        {"TapjoyProvider", new string[] {"YOUR_TAPJOY_APP_ID"}}
    };

    // The class of each provider name
    Dictionary<string, string> providerClass = new Dictionary<string, string>
    {
        {"MoPubProvider", "IOSMoPubProvider"},
        {"MdotMProvider", "IOSMdotMProvider"},
        {"RevmobProvider", "IOSRevmobProvider"},
        {"AppLovinProvider", "IOSAppLovinProvider"},
        {"PlayHavenProvider", "IOSPlayHavenProvider"},
        {"TapjoyProvider", "IOSTapjoyProvider"},
        {"CrossRevmobProvider", "IOSRevmobProvider"},
        {"CrossSmallRevmobProvider", "IOSSmallRevmobProvider"}
    };
    GameCenterProvider gameCenter;
    StoreKitProvider storeKit;
    IOSEtceteraProvider etcetera;
    PropellerSDKProvider propeller;
    
    Semafor backgroundSemafor;
    
    protected Ad actualAd;
    protected Ad actualMoreGames;
    protected Ad actualBanner;
    
    public event System.Action<string, float> AchievementUpdatedEvent;
    public event System.Action<string, long> ScoreSendedEvent;
    
    // Ads of each variant action, by variant id
    Dictionary<StaticContainer.VariantActionType, Dictionary<string, List<Ad>>> providerVariants;
    List<Ad> providers = new List<Ad>();
    List<Ad> moreGames = new List<Ad>();
    
    string GAME_ID_POSTFIX;
    string plistPath;
    // Provider components by provider name, and the names found in libraries.xml
    Dictionary<string, IAdsProvider> adProvidersComponents;
    List<string> adProviders;
    Dictionary<string, string[]> customProviders = new Dictionary<string, string[]>();
    
    /// <summary>
    /// Creates the native plugins and hooks their events; Initialize calls it before OnXmlIsReady uses them.
    /// </summary>
    void InitPlugins()
    {
        if(storeKit == null)
        {
            storeKit = (new GameObject("[StoreKitProvider]")).AddComponent<StoreKitProvider>();
            storeKit.transform.parent = transform;
        }
        if(etcetera == null)
        {
            etcetera = (new GameObject("[IOSEtceteraProvider]")).AddComponent<IOSEtceteraProvider>();
            etcetera.transform.parent = transform;
        }
        if(propeller == null)
        {
            propeller = (new GameObject("[PropellerSdkProvider]")).AddComponent<PropellerSDKProvider>();
            propeller.transform.parent = transform;
        }
        if(gameCenter == null)
        {
            gameCenter = (new GameObject("[GameCenterProvider]")).AddComponent<GameCenterProvider>();
        }
        gameCenter.AchievementUpdatedEvent += delegate(string achievementId, float percent)
        {
            if(AchievementUpdatedEvent != null)
            {
                AchievementUpdatedEvent(achievementId, percent);
            }
        };

        gameCenter.GetWorldRankSucesfullEvent += delegate(string rank)
        {
            Log("[IOSPluginManager] LeaderBoardWorldRankUpdatedEvent");
            OnGetWorldRankSucesfull(rank);
        };
        gameCenter.GetWorldRankFailEvent += delegate()
        {
            OnGetWorldRankFail();
        };
        gameCenter.ScoreSendedEvent += delegate(string leaderboardId, long score)
        {
            if(ScoreSendedEvent != null)
            {
                ScoreSendedEvent(leaderboardId, score);
            }
        };
        
        gameCenter.LeaderBoardsClosedEvent += delegate()
        {
            RestoreSemafor();
        };
        gameCenter.LeaderBoardsShoewedEvent += delegate()
        {
            BlockSemafor();
        };

        storeKit.BuySuccessfullEvent += delegate(string productIdentifier, string transactionReceipt, int quantity, long addedFood)
        {
            OnPurchaseSucesfull(productIdentifier);
        };
        storeKit.BuyFailEvent += OnPurchaseFail;
        
        storeKit.RestoreSuccessfullEvent += delegate(string productIdentifier, string transactionReceipt, int quantity)
        {
            // StoreKitProvider has recorded the item; the restore is answered once, when it finishes.
        };
        storeKit.RestoreFinishedEvent += OnRestoreInappsSuccesssfull;
        storeKit.RestoreFailEvent += OnRestoreInappsFail;

        etcetera.PopupShowedEvent += delegate()
        {
            BlockSemafor();
        };
        etcetera.PopupHidedEvent += delegate()
        {
            RestoreSemafor();
        };
        etcetera.PopupButtonClickEvent += delegate(string val)
        {
            OnPopupClick(val);
        };

        etcetera.GetChallengeCountsEvent += delegate(int pendingChallenges, int returnedChallenges, int issuedChallenges)
        {
            OnPropellerUpdateChallengeCount(pendingChallenges);
        };

        etcetera.PromptShowedEvent += delegate()
        {
            BlockSemafor();
        };
        etcetera.PromptHidedEvent += delegate()
        {
            RestoreSemafor();
        };
        etcetera.PromptWithOneFieldFinishedEvent += OnPomptFinished;
        etcetera.PromptWithTwoFieldFinishedEvent += OnPomptFinished;
        etcetera.PromptCancelledEvent += OnPomptCancelled;
        etcetera.UpdatePopupFinnishedEvent += OnUpdatePopupFinnished;
        etcetera.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
        propeller.EndGUIEvent += OnPropellerEndGUI;
    }
    void Update()
    {
    }
    public override void Initialize()
    {
        Log("[IOSPluginManager] Initialize");
        InitPlugins();
        InitProviders();
        InitPlist();
        OnXmlIsReady();
        base.Initialize();
    }
    public override void ShowBanner(BannerParameters bannerParameters)
    {
        Log("[IOSPluginManager] ShowBanner");
        if(blockAllAds)
        {
            return;
        }
        actualBanner = FindVariantProvider(providerVariants, StaticContainer.VariantActionType.Banner, bannerParameters.VariantId);
        if(actualBanner != null)
        {
            actualBanner.ShowBanner(bannerParameters);
        }
    }
    public override void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters)
    {
        Log("[IOSPluginManager] ShowBannerWithVariant");
        if(blockAllAds)
        {
            return;
        }
        actualBanner = FindVariantProvider(providerVariants, StaticContainer.VariantActionType.Banner, bannerVariant);
        if(actualBanner != null)
        {
            actualBanner.ShowBanner(bannerParameters);
        }
    }
    public override void HideBanner()
    {
        if(actualBanner != null)
        {
            actualBanner.Provider.HideBanner();
        }
    }
    
    public override void BlockAllAds()
    {
        base.BlockAllAds();
        foreach(Ad m in providers)
        {
            m.Locked = true;
        }
    }
    public override void UnlockAllAds()
    {
        base.UnlockAllAds();
        foreach(Ad m in providers)
        {
            m.Locked = false;
        }
    }
    
    public override void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        Log("[IOSPluginManager] ShowLeaderboard");
        if(gameCenter != null)
        {
            gameCenter.ShowLeaderboard(leaderboardId, timeScope);
        }
    }
    public override void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {
        Log("[IOSPluginManager] ShowLeaderboards");
        if(gameCenter != null)
        {
            gameCenter.ShowLeaderboards(timeScope);
        }
    }
    public override void ReportAchievement(string achievementId, float percent)
    {
        Log("[IOSPluginManager] ReportAchievement");
        if(gameCenter != null)
        {
            gameCenter.ReportAchievement(achievementId, percent);
        }
    }
    public override void ResetAchievements()
    {
        Log("[IOSPluginManager] ResetAchievements");
        if(gameCenter != null)
        {
            gameCenter.ResetAchievements();
        }
    }
    public override void ShowAchievements()
    {
        Log("[IOSPluginManager] ShowAchievements");
        if(gameCenter != null)
        {
            gameCenter.ShowAchievements();
        }
    }
    public override void ReportScore(int score, string leaderboardId)
    {
        Log("[IOSPluginManager] ReportScore");
        if (gameCenter != null)
        {
            gameCenter.ReportScore(score, leaderboardId);
        }
    }
    public override void GetWorldRank(string leaderboard)
    {
        Log("[IOSPluginManager] GetWorldRank");
        if(gameCenter != null)
        {
            gameCenter.GetWorldRank(leaderboard);
        }
    }
    
    public override void InitInapps(string[] keys)
    {
        Log("[IOSPluginManager] InitInapps");
        if(storeKit != null)
        {
            storeKit.InitInapps(keys);
        }
    }
    public override void BuyInapp(string key)
    {
        Log("[IOSPluginManager] BuyInapp");
        if(storeKit != null)
        {
            storeKit.BuyInapp(key);
        }
    }
    public override void RestoreInapps()
    {
        Log("[IOSPluginManager] RestoreInapps: " + (storeKit == null).ToString());
        
        if(storeKit != null)
        {
            storeKit.RestoreInapps();
        }
    }
    
    public override void DisplayAppInStore(string appId)
    {
        Log("[IOSPluginManager] DisplayAppInStore");
        if (etcetera != null)
        {
            etcetera.DisplayAppInStore(appId);
        }
    }
    public override void ShowPopup(string title, string message, string[] buttons)
    {
        Log("[IOSPluginManager] ShowPopup");
        if (etcetera != null)
        {
            etcetera.ShowPopup(title, message, buttons);
        }
    }
    public override void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
    {
        Log("[IOSPluginManager] ShowPrompt");
        if(etcetera != null)
        {
            etcetera.ShowPrompt(title, message, placeHolders, autocomplete);
        }
    }
    /// <summary>
    /// Only when the store's version (newVersion) is newer than this one (version_sekvence).
    /// </summary>
    public override void ShowUpdatePopup()
    {
        if(IsUpdateOnStore() && etcetera != null)
        {
            etcetera.ShowUpdatePopup(remoteParameters["newVersion"], remoteParameters["updateMessage"]);
        }
    }
    public override bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        return etcetera != null && etcetera.ShowMailComposer(toAddress, subject, text, isHTML);
    }
    public override bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
    {
        return etcetera != null && etcetera.ShowMailComposerWithAttachment(filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
    }
    public override bool IsAchievementReached(string achievementId)
    {
        return gameCenter != null && gameCenter.IsAchievementReached(achievementId);
    }
    public override string GetGameCenterPlayerName()
    {
        return gameCenter != null ? gameCenter.PlayerName : null;
    }
    public override bool IsSocialGamingSignedIn()
    {
        return gameCenter != null && gameCenter.IsSignedIn;
    }
    protected override bool TryShowAd(Ad ad)
    {
        return actualAd != null && actualAd.Provider.ShowAd();
    }
    protected override bool TryShowMoreGames(Ad ad)
    {
        return actualMoreGames != null && actualMoreGames.Provider.ShowMoreGames();
    }
    public override void GetChallengeCounts()
    {
        if(etcetera != null)
        {
            etcetera.GetChallengeCounts();
        }
    }
    public override bool LaunchPropeller()
    {
        return PropellerLaunched(propeller.Launch());
    }
    public override bool LaunchPropellerAferMatch(int score)
    {
        return PropellerLaunched(propeller.Launch(score));
    }
    /// <summary>
    /// A Propeller view that could not be opened is reported as failed.
    /// </summary>
    bool PropellerLaunched(bool launched)
    {
        if(!launched)
        {
            OnPropellerFail();
        }
        return launched;
    }

    public override void UnlockInapp(string key)
    {
        return;
    }
    public override void OnApplicationPause(bool pause)
    {
        base.OnApplicationPause(pause);
        if(pause)
        {
            BlockBackFromBackground();
            foreach(Ad m in providers)
            {
                m.RefreshProvider(false);
            }
            foreach(Ad m in moreGames)
            {
                m.RefreshProvider(false);
            }
        }
        else
        {
            foreach(Ad m in providers)
            {
                m.RefreshProvider(true);
            }
            foreach(Ad m in moreGames)
            {
                m.RefreshProvider(true);
            }
        }
    }

    /// <summary>
    /// A pause while an ad or a native window is on screen was caused by it, so the coming resume
    /// is not a back from background.
    /// </summary>
    void BlockBackFromBackground()
    {
        if(!adShowed.Blocked && (backgroundSemafor != null || (actualAd != null && actualAd.Provider.IsAdShowed)))
        {
            OnFalseBackFromBackground();
        }
    }

    void OnXmlIsReady()
    {
        gameCenter.Initialize(transform);
        etcetera.Initialize();
        storeKit.initPlugin();
        if(propeller.IsSupported())
        {
            GetChallengeCounts();
        }
    }
    
    public IEnumerator CheckFullscreenAdIos()
    {
        yield return null;
    }
    
        
    
    public IEnumerator RequestAdIos()
    {
        yield return null;
    }
    
    //----------------------monopoly------------------------
    
    
    void InitProviders()
    {
        MonoBehaviour.print("InitProviders start");
        
        if(PlatformPluginManager.IsLiteVersion)
        {
            GAME_ID_POSTFIX = "_lite";
        }
        else
        {
            GAME_ID_POSTFIX = "";
        }
        
        adProvidersComponents = new Dictionary<string, IAdsProvider>();
        adProviders = new List<string>();
        
        
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(Application.persistentDataPath + "/custom/libraries.xml");
		XmlNode node = doc.SelectSingleNode("root");
        MdotMAdsBundles.load(node);
        
#region revMob        
        string revMobAppId = Revmob.GetRevmobAppId(PlatformPluginManager.AdsBundle);
        if(!String.IsNullOrEmpty(revMobAppId))
        {
			XmlNode rNode = node.SelectSingleNode("className[@name='IPhoneRevmobAppId']");
			
			revMobAppId = rNode.InnerText;
			string fileRevMobPath = string.Empty;
			if(Application.loadedLevelName == "splashScreen")
			{
				fileRevMobPath = Application.persistentDataPath + @"/custom/RevMobAppId.txt";
			}
			else
			{
				fileRevMobPath = Application.persistentDataPath + @"/RevMobAppId.txt";
			}
			
			bool appIdWritten = true;
#if !UNITY_ANDROID || UNITY_EDITOR
			try
			{
				System.IO.StreamWriter sw = new System.IO.StreamWriter(fileRevMobPath, false);
				sw.Write(revMobAppId);
				sw.Close();
			}
			catch(Exception)
			{
				appIdWritten = false;
			}
#endif
			if(appIdWritten)
			{
				adProviders.Add("RevmobProvider");
                if(IntroManager.freshInstall == false)
				{
					AddCustomProvider("CrossSmallRevmobProvider", new string[] { "YOUR_REVMOB_CROSS_APP_ID_1", "YOUR_REVMOB_CROSS_APP_ID_2" });
					AddCustomProvider("CrossRevmobProvider", new string[] { "YOUR_REVMOB_CROSS_APP_ID_1", "YOUR_REVMOB_CROSS_APP_ID_2" });
				}
			}					
        }
#endregion              
            
#region MoPubProvider
		XmlNode moNode = node.SelectSingleNode("className[@name='IPhoneMopubId']");
		if(moNode != null)
		{
			if(moNode.InnerText != "")
			{
				providerKey["MoPubProvider"][0] = moNode.InnerText;
				adProviders.Add("MoPubProvider");
			}
		}

#endregion
            
#region playhaven
		
		XmlNode phNode = node.SelectSingleNode("className[@name='IOSPlayHaven']");
		if(phNode != null)
		{
			string[] phIds = phNode.InnerText.Split(':');
			PlayHavenKeys.BaseToken = phIds[0];
			PlayHavenKeys.BaseSecret = phIds[1];
			PlayHavenKeys.MoreGamesToken = phIds[2];
			PlayHavenKeys.MoreGamesSecret = phIds[3];
			PlayHavenKeys.CrossPromotionToken = phIds[4];
			PlayHavenKeys.CrossPromotionSecret = phIds[5];
			adProviders.Add("PlayHavenProvider");
		}
#endregion

#region tapjoy
		XmlNode tjNode = node.SelectSingleNode("className[@name='IOSTapjoyAppId']");
		if(tjNode != null)
		{
			StaticContainer.RegisterTapjoyKey(tjNode.InnerText);
            adProviders.Add("TapjoyProvider");			
		}
#endregion

#region mdotM
		XmlNode mdotmNode = node.SelectSingleNode("className[@name='IPhoneMdotMAppId']");
		if(mdotmNode != null)
		{
			providerKey["MdotMProvider"][0] = mdotmNode.InnerText;
			adProviders.Add("MdotMProvider");
		}
#endregion

#region applovin
        XmlNode alNode = node.SelectSingleNode("className[@name='IOSAppLovin']");
		if (alNode != null)
		{
		    providerKey["AppLovinProvider"][0] = alNode.InnerText;
		    adProviders.Add("AppLovinProvider");	
		}	
        MonoBehaviour.print("alNode: " + (alNode != null));
#endregion
            
            
        providerVariants = new Dictionary<StaticContainer.VariantActionType, Dictionary<string, List<Ad>>>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen] = new Dictionary<string, List<Ad>>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen][StaticContainer.VariantActionIds.FullScreenVariant01] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen][StaticContainer.VariantActionIds.FullScreenVariant02] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen][StaticContainer.VariantActionIds.FullScreenVariant03] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen][StaticContainer.VariantActionIds.FullScreenVariant04] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen][StaticContainer.VariantActionIds.FullScreenVariant05] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.Fullscreen][StaticContainer.VariantActionIds.FullScreenVariant06] = new List<Ad>();
        
        providerVariants[StaticContainer.VariantActionType.Banner] = new Dictionary<string, List<Ad>>();
        providerVariants[StaticContainer.VariantActionType.Banner][StaticContainer.VariantActionIds.BannerVariant01] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.Banner][StaticContainer.VariantActionIds.BannerVariant02] = new List<Ad>();
        
        providerVariants[StaticContainer.VariantActionType.BannerIsNotShowFullscreen] = new Dictionary<string, List<Ad>>();
        providerVariants[StaticContainer.VariantActionType.BannerIsNotShowFullscreen][StaticContainer.VariantActionIds.BannerIsNotShowFullscreenVariant01] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.BannerIsNotShowFullscreen][StaticContainer.VariantActionIds.BannerIsNotShowFullscreenVariant02] = new List<Ad>();
        
        providerVariants[StaticContainer.VariantActionType.More] = new Dictionary<string, List<Ad>>();
        providerVariants[StaticContainer.VariantActionType.More][StaticContainer.VariantActionIds.MoreVariant01] = new List<Ad>();
        providerVariants[StaticContainer.VariantActionType.More][StaticContainer.VariantActionIds.MoreVariant02] = new List<Ad>();
        
        
        Dictionary<string, bool> active = new Dictionary<string, bool>();
        List<KeyValuePair<string, string[]>> bundle = new List<KeyValuePair<string, string[]>>();
        for(int i = 0; i < adProviders.Count; ++i)
        {
            active.Add(adProviders[i], false);
            
            bundle.Add(new KeyValuePair<string, string[]>(adProviders[i], providerKey[adProviders[i]])); 
            
            GameObject go = new GameObject("[" + adProviders[i] + "]");
            go.transform.parent = transform;
            adProvidersComponents.Add(adProviders[i], (IAdsProvider)go.AddComponent(providerClass[adProviders[i]]));
            adProvidersComponents[adProviders[i]].Initialize(transform, providerKey[adProviders[i]]);
        }
        foreach(KeyValuePair<string, string[]> currentProvider in customProviders)
        {
            if(currentProvider.Value.Length > 0)
            { 
                GameObject go = new GameObject("[" + currentProvider.Key + "]");
                go.transform.parent = transform;
                adProvidersComponents.Add(currentProvider.Key, (IAdsProvider)go.AddComponent(providerClass[currentProvider.Key]));
                adProvidersComponents[currentProvider.Key].Initialize(transform, currentProvider.Value);
            }
        }        
            
        active[bundle[0].Key] = true;
        
        for(int i = 0; i < adProviders.Count; ++i)
        {
            switch (i)
            {
            case 0:
                providers.Add(new Ad(bundle[0].Key, adProvidersComponents[bundle[0].Key], active[bundle[0].Key]));
                break;
            case 1:
                providers.Add(new Ad(bundle[1].Key, adProvidersComponents[bundle[1].Key], active[bundle[1].Key]));
                break;
            case 2:
                providers.Add(new Ad(bundle[2].Key, adProvidersComponents[bundle[2].Key], active[bundle[2].Key]));
                break;
            case 3:
                providers.Add(new Ad(bundle[3].Key, adProvidersComponents[bundle[3].Key], active[bundle[3].Key]));
                break;
            case 4:
                providers.Add(new Ad(bundle[4].Key, adProvidersComponents[bundle[4].Key], active[bundle[4].Key]));
                break;
            case 5:
                providers.Add(new Ad(bundle[5].Key, adProvidersComponents[bundle[5].Key], active[bundle[5].Key]));
                break;
            case 6:
                providers.Add(new Ad(bundle[6].Key, adProvidersComponents[bundle[6].Key], active[bundle[6].Key]));
                break;
            case 7:
                providers.Add(new Ad(bundle[7].Key, adProvidersComponents[bundle[7].Key], active[bundle[7].Key]));
                break;
            case 8:
                providers.Add(new Ad(bundle[8].Key, adProvidersComponents[bundle[8].Key], active[bundle[8].Key]));
                break;
			case 9:
                providers.Add(new Ad(bundle[9].Key, adProvidersComponents[bundle[9].Key], active[bundle[9].Key]));
                break;
            }
        }
        
        
        adProvidersComponents["AppLovinProvider"].FalseBackFromBackgroundEvent += () => { };
        adProvidersComponents["AppLovinProvider"].AdFailEvent += () => { };
        adProvidersComponents["AppLovinProvider"].EndOfAdEvent += () => { };
        adProvidersComponents["AppLovinProvider"].EndOfMoreGamesEvent += () => { };
        adProvidersComponents["AppLovinProvider"].BannerHideEvent += () => { };
        adProvidersComponents["AppLovinProvider"].BannerIsNotShownEvent += () => { };
        foreach(Ad m in providers)
        {
            m.Provider.FalseBackFromBackgroundEvent += OnFalseBackFromBackground;
            m.Provider.AdFailEvent += AdFail;
            m.Provider.EndOfAdEvent += EndOfAd;
            m.Provider.EndOfMoreGamesEvent += EndOfMoreGames;
            m.Provider.BannerHideEvent += OnBannerHide;
            m.Provider.BannerIsNotShownEvent += OnBannerIsNotShown;
        }
        // The fullscreen ads under the editor's network keys; there is no Chartboost ad here
        adsProviders = new Dictionary<string, Ad>();
        foreach(Ad m in providers.FindAll(ad => ad.Name == "RevmobProvider"))
            adsProviders.Add("RevMob", m);
        actualAd = FindVariantProvider(providerVariants, StaticContainer.VariantActionType.Fullscreen, StaticContainer.VariantActionIds.FullScreenVariant01);
        if(actualAd == null)
        {
            actualAd = new Ad(adProvidersComponents["AppLovinProvider"]);
        }
        
        actualMoreGames = FindVariantProvider(providerVariants, StaticContainer.VariantActionType.More, StaticContainer.VariantActionIds.MoreVariant01);
        if(actualMoreGames == null)
        {
            actualMoreGames = new Ad(adProvidersComponents["AppLovinProvider"]);
        }
        
        actualBanner = new Ad(adProvidersComponents["AppLovinProvider"]);
        
        
		iosProvidersStatic.isProvidersInited = true;
            
        MonoBehaviour.print("InitProviders end: " + adProviders.Count);   
    }

    void AddCustomProvider(string name, string[] ids)
    {
        customProviders[name] = ids;
    }
    
    /// <summary>
    /// The actual ad among those of the variant of the action (among all providers when the variant
    /// has none); null when there is none.
    /// </summary>
    Ad FindVariantProvider(Dictionary<StaticContainer.VariantActionType, Dictionary<string, List<Ad>>> variants, StaticContainer.VariantActionType actionType, string variantId)
    {
        List<Ad> ads;
        if(variantId == null || !variants[actionType].TryGetValue(variantId, out ads) || ads.Count == 0)
        {
            ads = providers;
        }
        return ads.Find(ad => ad.IsActual);
    }

    void InitPlist()
    {
        plistPath = "build/output/iphone/Info.plist";
        MonoBehaviour.print("plistPath: " + plistPath);
    }

    public void OnBannerHide()
    {
        MonoBehaviour.print("IOSPluginManager OnBannerHide");
    }

    public void OnBannerIsNotShown()
    {
        MonoBehaviour.print("IOSPluginManager OnBannerIsNotShown");
        if(actualAd != null)
        {
            actualAd.Provider.ShowAd();
        }
    }

    void BlockSemafor()
    {
        MonoBehaviour.print("[Android] IOSPluginManager BlockSemafor");
        if(backgroundSemafor == null)
        {
            backgroundSemafor = new Semafor();
            foreach (Ad cProvider in providers)
            {
                if (cProvider.IsActual)
                {
                    backgroundSemafor.RegisterProvider(cProvider.Provider);
                    MonoBehaviour.print(cProvider.Name);
                }
            }
            foreach (Ad cProvider in moreGames)
            {
                if(cProvider.IsActual)
                {
                    backgroundSemafor.RegisterProvider(cProvider.Provider);
                    MonoBehaviour.print(cProvider.Name);
                }
            }
        }
        MonoBehaviour.print(backgroundSemafor.blockedProvider.Count);
    }
    void RestoreSemafor()
    {
        MonoBehaviour.print("[Android] IOSPluginManager RestoreSemafor");
        if(backgroundSemafor != null)
        {
            backgroundSemafor.Unlockall();
            backgroundSemafor = null;
        }
    }
}
