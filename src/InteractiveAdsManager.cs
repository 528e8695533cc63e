/*
 * Collects the interactive ads found among child components and registers each under an ad tag,
 * then builds an AdSequenceReader of randomly picked tags. StartInteractiveAd takes the sequence's
 * current entry, advances it, and starts the ad stored under that entry's Name. When any ad
 * finishes, InteractiveAdWasFinishedEvent is raised with the type of that current entry.
 * Initialize must run before StartInteractiveAd or EndInteractiveAd.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractiveAdsManager : MonoBehaviour {
	
	#region Fields
	
	/// <summary>
	/// Maps an ad tag to its ad; filled by InitInteractiveAds.
	/// </summary>
	private Dictionary<string, IInteractiveAd> interactiveAds;
	
	private AdSequenceReader interactiveAdsSequence;
	
	/// <summary>
	/// The entry last taken by StartInteractiveAd; null until then.
	/// </summary>
	private Ad actualAd;
	
	#region Event

    public event AdActionString InteractiveAdWasFinishedEvent;

    #endregion
	
	#endregion
	
	#region Event handling
	
	private void OnInteractiveAdWasFinished() {
        if (InteractiveAdWasFinishedEvent != null) {
            // Whichever ad finished, the type reported is that of actualAd, the entry last
            // started.
            InteractiveAdWasFinishedEvent(actualAd.AdType.ToString());
        }
	}
	
	#endregion
	
	#region Initialization
	
	public void Initialize(Transform parent) {
		interactiveAds = new Dictionary<string, IInteractiveAd>();
		InitInteractiveAds();
		
		ReadInteractiveAdsSequnece();
	}
	
	private void InitInteractiveAds() {

		IInteractiveAd interActiveAd;
		// Each child type is looked up once; a missing one is skipped, and a found one is
		// initialised and subscribed before it is stored.
		interActiveAd = gameObject.GetComponentInChildren<HALoader>();
		if(interActiveAd != null) {
            interActiveAd.Init(transform);
            interActiveAd.WasFinishedEvent += OnInteractiveAdWasFinished;
			interactiveAds.Add(ValvitixBanner.Tag_Interstitial_CommonInteractive, interActiveAd);
            Debug.Log(ValvitixBanner.Tag_Interstitial_CommonInteractive + " Initialized");
		}

		interActiveAd = gameObject.GetComponentInChildren<GameMagesLoader>();
		if(interActiveAd != null) {
            interActiveAd.Init(transform);
            interActiveAd.WasFinishedEvent += OnInteractiveAdWasFinished;
			interactiveAds.Add(ValvitixBanner.Tag_Interstitial_CommonInteractive, interActiveAd);
            Debug.Log(ValvitixBanner.Tag_Interstitial_CommonInteractive + " Initialized");
		}
		
		interActiveAd = gameObject.GetComponentInChildren<IABubbles>();
		if (interActiveAd != null) {
            interActiveAd.Init(transform);
            interActiveAd.WasFinishedEvent += OnInteractiveAdWasFinished;
			interactiveAds.Add(ValvitixBanner.Tag_Interstitial_Bubble, interActiveAd);
            Debug.Log(ValvitixBanner.Tag_Interstitial_Bubble + " Initialized");
		}
	}
	
	#endregion
	
	#region Private methods
	
	private void ReadInteractiveAdsSequnece() {
		interactiveAdsSequence = new AdSequenceReader();
		
		int index = ValvitixXmlReader.GetXmlParameterInt("index", ValvitixBanner.Tag_Interstitial_CommonInteractive);
		// With no ads the count is forced to 0, so the sequence is empty and
		// GetRandomInteractiveAdTag never runs on an empty map.
		int adCount = interactiveAds.Count == 0 ? 0 : ValvitixXmlReader.GetXmlParameterInt("count", ValvitixBanner.Tag_Interstitial_CommonInteractive);
		
		string[] tags = new string[adCount];
		for (int i = 0; i < tags.Length; i++) {
			tags[i] = GetRandomInteractiveAdTag();
		}
		interactiveAdsSequence.FillSequenceWithTags(tags, index, adCount);
	}
	
	#endregion
	
	#region Public methods
	
	/// <summary>
	/// Starts the interactive ad of the next tag of the sequence; false when there is none or it
	/// does not start.
	/// </summary>
	public bool StartInteractiveAd() {
		// Returns false with no ads, before the empty sequence is touched.
		if (interactiveAds.Count == 0) {
			return false;
		}
		actualAd = interactiveAdsSequence.Current;
		// The sequence advances before the start, so a failed start still moves on to the next
		// tag.
		interactiveAdsSequence.Next();
		return interactiveAds[actualAd.Name].StartAd();
	}
	
	public void EndInteractiveAd() {
		// Does nothing before any StartInteractiveAd, or when the last started ad is no longer in
		// progress.
		if (actualAd != null && interactiveAds[actualAd.Name].InProgress) {
			interactiveAds[actualAd.Name].EndAd();
		}
	}
	
	private string GetRandomInteractiveAdTag() {
		int randInt = SeizureManager.GetNextNumber(3);
		// A roll of 0 or 1 of 3, or no Bubble ad, picks uniformly from all keys.
		if (randInt <= 1 || !interactiveAds.ContainsKey(ValvitixBanner.Tag_Interstitial_Bubble)) {
			string[] keys = new string[interactiveAds.Count];
			int i = 0;
			foreach (string key in interactiveAds.Keys) {
				keys[i] = key;
				i++;
			}
			return keys[SeizureManager.GetNextNumber(keys.Length)];
		} else {
			// With a Bubble ad registered, any roll above 1 picks it, and the uniform branch can
			// pick it too.
			return ValvitixBanner.Tag_Interstitial_Bubble;
		}
	}
	#endregion
	
	#region Properties
	
	
	#endregion
}
