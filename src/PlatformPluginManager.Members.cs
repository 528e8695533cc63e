using System;
using System.Collections.Generic;
using UnityEngine;

	public abstract partial class PlatformPluginManager {

		/// <summary>
		/// Set for the lite build of a game, whose ids end in "_lite".
		/// </summary>
		public static bool IsLiteVersion = false;

		/// <summary>
		/// The ads bundle of the game, the key under which its ad ids are looked up.
		/// </summary>
		public static string AdsBundle;

		public Dictionary< string , string > RemoteParameters {
			get { return remoteParameters; }
		}

		public Dictionary< string , string > LocalParameters {
			get { return localParameters; }
		}

		/// <summary>
		/// Ready once both IsInitialized and IsXMLReaded have been reported.
		/// </summary>
		public bool IsPluginManagerReady {
			get { return isInitialized && isXMLReaded; }
		}

		/// <summary>
		/// Starts the next interactive ad unless ads are blocked or one is on; it is on until it ends.
		/// </summary>
		public bool ShowInteractiveAd(){
			if(blockAllAds || isInteractiveAdActive)
				return false;
			isInteractiveAdActive = interactiveAdsManager.StartInteractiveAd();
			return isInteractiveAdActive;
		}

		public bool IsInappLock(string key){
			return !IsInappBought(key);
		}

		/// <summary>
		/// Owning any item of AdManagerData.adLockingIAP blocks ads.
		/// </summary>
		protected void BlockAdsIfInappOwned(){
			if(Array.Exists(AdManagerData.adLockingIAP, item => IsInappBought(item.ToString())))
				BlockAllAds();
		}

		public bool ShowValvitixPrompt(bool now){
			if(valvitixPrompt == null)
				valvitixPrompt = gameObject.AddComponent<ValvitixPrompt>();
			return valvitixPrompt.Show(this, now);
		}

		/// <summary>
		/// In review while this build's version is newer than the store's (newVersion).
		/// </summary>
		public bool IsInReview(){
			actualVersionParts = VersionParts(actualVersion);
			actualVersionOnAppstoreParts = VersionParts(remoteParameters["newVersion"]);
			for(int i = 0; i < Math.Max(actualVersionParts.Length, actualVersionOnAppstoreParts.Length); i++)
			{
				int actual = i < actualVersionParts.Length ? actualVersionParts[i] : 0;
				int onAppstore = i < actualVersionOnAppstoreParts.Length ? actualVersionOnAppstoreParts[i] : 0;
				if(actual != onAppstore)
					return actual > onAppstore;
			}
			return false;
		}

		/// <summary>
		/// True when the store's version (newVersion) is newer than this one (version_sekvence).
		/// </summary>
		protected bool IsUpdateOnStore(){
			int[] onAppstore = VersionParts(remoteParameters["newVersion"]);
			int[] actual = VersionParts(remoteParameters["version_sekvence"]);
			for(int i = 0; i < Math.Max(onAppstore.Length, actual.Length); i++)
			{
				int storePart = i < onAppstore.Length ? onAppstore[i] : 0;
				int actualPart = i < actual.Length ? actual[i] : 0;
				if(storePart != actualPart)
					return storePart > actualPart;
			}
			return false;
		}

		protected static int[] VersionParts(string version){
			string[] parts = version.Split('.');
			int[] numbers = new int[parts.Length];
			for(int i = 0; i < parts.Length; i++)
				numbers[i] = SeizureManager.GetNumberFromUncompletedString(parts[i]);
			return numbers;
		}

		/// <summary>
		/// Builds the six sequences from the parameters InitDefaultXmlParams reads. adSequenceString
		/// is the ad sequence without the ".index" that EndOfAd stores.
		/// </summary>
		void InitAdSequences(){
			InitDefaultXmlParams();
			adSequenceString = WithoutIndex(remoteParameters["adSequence"]);
			saveAdsSequenceString = remoteParameters["saveAdsSequence"];
			doubleAdsSequenceString = remoteParameters["doubleAdsSequence"];
			saveBannersSequenceString = remoteParameters["saveBannersSequence"];
			bannerSequenceString = remoteParameters["bannerSequence"];
			moreGamesSequenceString = remoteParameters["moreGamesSequence"];
			adSequence = NewSequence(remoteParameters["adSequence"]);
			saveAdsSequence = NewSequence(saveAdsSequenceString);
			doubleAdsSequence = NewSequence(doubleAdsSequenceString);
			saveBannersSequence = NewSequence(saveBannersSequenceString);
			bannerSequence = NewSequence(bannerSequenceString);
			moreGamesSequence = NewSequence(moreGamesSequenceString);
		}

		/// <summary>
		/// The sequence without the ".index" that EndOfAd stores.
		/// </summary>
		static string WithoutIndex(string sequence){
			int dot = sequence.LastIndexOf('.');
			int index;
			if(dot > 0 && int.TryParse(sequence.Substring(dot + 1), out index))
				return sequence.Substring(0, dot);
			return sequence;
		}

		static InteligentAdSequence NewSequence(string sequence){
			InteligentAdSequence adSequence = new InteligentAdSequence();
			adSequence.LoadAdSequence(sequence);
			return adSequence;
		}

		/// <summary>
		/// Time stamp that prefixes the log lines.
		/// </summary>
		protected string getTime(){
			return DateTime.Now.ToString("HH:mm:ss.fff");
		}

		/// <summary>
		/// Refreshes the config once lastUpdate + delay has passed, and downloads it from xmlUrl. When
		/// that happens while a config is being read, the read found no config, and the next try is
		/// set by ConfiXmlReadFail.
		/// </summary>
		void OnApplicationFocus(bool focus){
			DateTime lastUpdate;
			TimeSpan delay;
			if(!focus || !DateTime.TryParse(remoteParameters["lastUpdate"], out lastUpdate)
				|| !TimeSpan.TryParse(remoteParameters["delay"], out delay) || DateTime.Now < lastUpdate + delay)
				return;
			if(readingXML)
				ConfiXmlReadFail();
			else
			{
				RefreshConfig();
				LoadConfigFromServer();
			}
		}

		/// <summary>
		/// The XmlLoader on this object downloads the config at xmlUrl; a failed download sets the
		/// next try through ConfiXmlReadFail.
		/// </summary>
		void LoadConfigFromServer(){
			XmlLoader loader = GetComponent<XmlLoader>();
			if(loader == null)
			{
				loader = gameObject.AddComponent<XmlLoader>();
				loader.Init();
				loader.XmlLoadEvent += ConfigXmlLoaded;
				loader.XmlLoadFailEvent += ConfiXmlReadFail;
			}
			loader.LoadXml(xmlUrl);
		}

		/// <summary>
		/// A downloaded config is taken and saved as one read from file, then written, with the xmlUrl
		/// it keeps, where readXml looks first, so the next start reads it.
		/// </summary>
		void ConfigXmlLoaded(Dictionary< string , string > config){
			ConfigXmlInterpretation(config);
			SaveXmlParams();
			config["xmlUrl"] = xmlUrl;
			System.Xml.Linq.XElement saved = new System.Xml.Linq.XElement("config");
			foreach(KeyValuePair<string, string> pair in config)
				saved.Add(new System.Xml.Linq.XElement(pair.Key, pair.Value));
			saved.Save(System.IO.Path.Combine(Application.persistentDataPath, "xml.config.valvitix.xml"));
		}

		/// <summary>
		/// An ad or native window sent the app to the background, so the next resume is not a real
		/// back from background.
		/// </summary>
		protected void OnFalseBackFromBackground(){
			adShowed.Block();
		}

		protected void Log(string message){
			Logger.Log(message);
		}
	}
