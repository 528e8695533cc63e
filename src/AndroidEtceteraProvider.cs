using UnityEngine;

/// <summary>
/// Native Android popups and prompts.
/// </summary>
public class AndroidEtceteraProvider : MonoBehaviour
{
	public event AdActionString PopupButtonClickEvent;

	public event AdActionString PromptWithOneFieldFinishedEvent;

	public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;

	public event AdAction PromptCancelledEvent;

	public event AdAction UpdatePopupFinnishedEvent;

	/// <summary>
	/// A popup or prompt covers the game from shown to hidden.
	/// </summary>
	public event AdAction ShowedEvent;

	public event AdAction HidedEvent;

	/// <summary>
	/// Pending, returned and issued challenge counts.
	/// </summary>
	public event System.Action<int, int, int> GetChallengeCountsEvent;

	public void Initialize(Transform parent)
	{
		transform.parent = parent;
		PropellerSDK.ChallengeCountsReceived += OnChallengeCounts;
	}

	/// <summary>
	/// The popup reports back the label of the pressed button.
	/// </summary>
	public void ShowPopup(string title, string message, string[] buttons)
	{
		AndroidDialogs.ShowAlert(title, message, buttons, OnPopupClick);
		Raise(ShowedEvent);
	}

	/// <summary>
	/// One place holder gives a one-field prompt, more give a two-field prompt.
	/// </summary>
	public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		AndroidDialogs.ShowPrompt(title, message, placeHolders, OnPromptFinished, OnPromptCancelled);
		Raise(ShowedEvent);
	}

	public void ShowUpdatePopup(string actualVersion, string updateDescription)
	{
		AndroidDialogs.ShowAlert(actualVersion, updateDescription, new string[] { "OK" }, button => { Raise(HidedEvent); Raise(UpdatePopupFinnishedEvent); });
		Raise(ShowedEvent);
	}

	public void GetChallengeCounts()
	{
		PropellerSDK.GetChallengeCounts();
	}

	void OnPopupClick(string button)
	{
		Raise(HidedEvent);
		if(PopupButtonClickEvent != null) PopupButtonClickEvent(button);
	}

	void OnPromptFinished(string[] texts)
	{
		Raise(HidedEvent);
		if(texts.Length == 1)
		{
			if(PromptWithOneFieldFinishedEvent != null) PromptWithOneFieldFinishedEvent(texts[0]);
		}
		else if(PromptWithTwoFieldFinishedEvent != null) PromptWithTwoFieldFinishedEvent(texts[0], texts[1]);
	}

	void OnPromptCancelled()
	{
		Raise(HidedEvent);
		Raise(PromptCancelledEvent);
	}

	void OnChallengeCounts(int pendingChallenges, int returnedChallenges, int issuedChallenges)
	{
		if(GetChallengeCountsEvent != null) GetChallengeCountsEvent(pendingChallenges, returnedChallenges, issuedChallenges);
	}

	static void Raise(AdAction action)
	{
		if(action != null) action();
	}
}
