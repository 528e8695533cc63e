using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class IABubbles : MonoBehaviour, IInteractiveAd {
	const int DEFAULTS_COUNT = 3;
	bool bubblesOn = true;
	
	BubblesManager bubblesManager;
	
	private bool isActive;

	private AdSequenceReader sequnece;

	private string ftpUrl;
	
	private Queue<string> iconsToLoad;

    #region Events

    public event AdAction WasFinishedEvent;

    #endregion

    #region Event handling

    private void OnWasFinished() {
		if (WasFinishedEvent != null) {
			WasFinishedEvent();
		}
	}
	
	#endregion

	#region Initialization

	public void Init (Transform parent) {
		if (!bubblesOn) { 
			gameObject.SetActive(false);
			return;
		} 
#if UNITY_ANDROID
		FlurryAndroid.endTimedEvent("ZalsaliaMarketLoadFromZipIcons");
#endif
#if UNITY_IPHONE
			FlurryBinding.endTimedEvent("ZalsaliaMarketLoadFromZipIcons");
#endif

        ftpUrl = PlatformPluginObject.GetStringSettingsValue(gameObject.name, "ftpUrl");
		GetComponent<BubblesManager>().WasFinishedEvent += EndAd;

		LoadGameIcons();
	}
	#endregion
	
	public void EndAd() {
        gameObject.SetActive(false);
        OnWasFinished();
		isActive = false;
	}
	
		
	private void LoadNextIcon() {
		if (iconsToLoad.Count > 0) {
			string packageNameToLoad = iconsToLoad.Dequeue();
			LZWorker.Instance.GetZipIcons(packageNameToLoad, PlatformPluginObject.GetInteractiveAdConfigPath(gameObject.name)  + "/BubbleGameIcons");
			string iconPath = PlatformPluginObject.GetInteractiveAdConfigPath(gameObject.name) + "/BubbleGameIcons/" + packageNameToLoad + ".png";
			StartCoroutine(LoadResourcesFromFile(iconPath, PMResourceType.Texture, iconPath, LoadCalback));

#if UNITY_ANDROID
		FlurryAndroid.endTimedEventWithParams("ZalsaliaMarketTryToLoadFromZip", new string[] {packageNameToLoad, "True"});
#endif
#if UNITY_IPHONE
		FlurryBinding.endTimedEvent("ZalsaliaMarketTryToLoadFromZip", packageNameToLoad, "True");
#endif
			
		} else {
			PrepareBubbleManager();
		}
	}
	
	private void PrepareBubbleManager() {
		bubblesOn = false;
		bubblesManager = gameObject.GetComponent<BubblesManager>();
		
		if (bubblesManager.iconsPaths.Count < PlatformPluginObject.GetIntSettingsValue(gameObject.name, "minIconsCount")) {
			for (int i = bubblesManager.iconsPaths.Count; i < DEFAULTS_COUNT; i++) {
				bubblesManager.iconsPaths.Add(BubblesManager.defsIcons[i]);
			}
					
			Debug.Log("Icons size: " + bubblesManager.iconsPaths.Count);
		}
		
		bubblesOn = true;
		bubblesManager.gameObject.SetActive(true);
	}
	
	/**
	 *	Parsing 
	 */
	private void FindIconsFtpUrl() {
		TextAsset iconsData = ValvitixXmlReader.CreateTextFromResource(ValvitixXmlReader.AdSettingsFilePath);

        List<int> indexes = ValvitixXmlReader.GetAllIndexses(iconsData.text, @"<BubbleSettings(\w|\W)*?</BubbleSettings>");

        int index = 0;
        if (indexes.Count > 0) {
            index = indexes[0];
        }

		ftpUrl = ValvitixXmlReader.GetXmlParameter("ftpUrl", iconsData.text, index, "https://icons.example/bubble/");
		if (string.IsNullOrEmpty(ftpUrl)) {
			ftpUrl = "https://icons.example/bubble/";
		}
	}
#region Loading
	
	private void LoadGameIcons() {
		Debug.Log("LoadGameIcons");
		iconsToLoad = new Queue<string>();
#if UNITY_ANDROID
		FlurryAndroid.startTimedEvent("ZalsaliaMarketLoadFromZipIcons");
#endif
#if UNITY_IPHONE
		FlurryBinding.startTimedEvent("ZalsaliaMarketLoadFromZipIcons");
#endif
		StartCoroutine(LoadXMLIconsData());
	}
	
	private void LoadCalback(PMResourceType type, string tag) {
		Debug.Log("LoadCalback.tag:" + tag);
		GetComponent<BubblesManager>().iconsPaths.Add(tag);
		
		LoadNextIcon();
	}
	
	
	private void LoadXMLIconsDataCalback(PMResourceType type, string tag) {
		Debug.Log("LoadXMLIconsDataCalback");
		
		LZWorker.Instance.GetZipFile(PlatformPluginObject.GetInteractiveAdConfigPath(gameObject.name) + "/ZalsaliaMarketIcons.zip");
		
		FindIconsFtpUrl();
		
		TextAsset iconsData = ValvitixXmlReader.CreateTextFromResource(ValvitixXmlReader.AdSettingsFilePath);
		int index = iconsData.text.IndexOf("<BubbleSettings");
		int start = iconsData.text.IndexOf("minutesBetweenUpdates", index);
		start = iconsData.text.IndexOf("\"", start);
		start++;
		
		int end = iconsData.text.IndexOf("min", start);
		
		if (start - end < 0) {
			string[] parts = iconsData.text.Substring(start, end - start).Split(new char[] {':'} );
			
			int time = 25;			
			if (parts.Length > 1) {
				time = SeizureManager.GetNumberFromUncompletedString(parts[1]);
			}
			
			start = iconsData.text.IndexOf("iconsFolderName", index);
			start = iconsData.text.IndexOf("\"", start);
			start++;
			end = iconsData.text.IndexOf("\"", start);
		
			string folderName = iconsData.text.Substring(start, end - start);
			
			StartCoroutine(LoadIconsFromServer(ftpUrl + folderName + "/", time + 1));
		}
	}
	
	private void LoadIconFromServerCalback(PMResourceType type, string tag) {
		Debug.Log("tag:" + tag);
		
		try {
			int number = Convert.ToInt32(tag);
			
			iconsToLoad.Enqueue(IconsInfoHolder.GetIconInfoList()[number].PackageName);
			
			if (iconsToLoad.Count > DEFAULTS_COUNT) {
				Debug.Log("IconsList count:" + iconsToLoad.Count);
				LoadNextIcon();
			}
		} catch (FormatException e) {
			Debug.Log("Empty icon INDEX");
		}
	}
	
	private IEnumerator LoadIconsFromServer(string url, int time) {
		Debug.Log("Time:" + time);
		
		while (time < IconsInfoHolder.GetPackegesNames().Count) {
			WWW www = new WWW(url + time + ".png");
			yield return www;
			
			if (string.IsNullOrEmpty(www.error)) {
				Debug.Log("Icon.URL:" + url + time + ".png");
				IconsInfoHolder.CreateIconInfoIfNull();
				
				int number = IconsInfoHolder.AddIconInfo(new IconInfo(IconsInfoHolder.GetPackegesNames()[time], www.texture));
				
				OnResourceLoad(new PMResource(PMResourceType.Texture, number + "", www.texture, LoadIconFromServerCalback));
				
				www.Dispose();
				time = time + 32;
			} else {
				Debug.Log(IconsInfoHolder.GetPackegesNames()[time] + " not load");
				www.Dispose();
				break;
			}
		}
		LoadNextIcon();
	}
	
	private IEnumerator LoadXMLIconsData() {
		yield return StartCoroutine(LoadResourcesFromFile(ValvitixXmlReader.AdSettingsFilePath, PMResourceType.TextAsset, "XML_GAMES_ICONS", LoadXMLIconsDataCalback));
	}

	#endregion
} 
