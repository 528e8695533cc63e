/*
 * Links EtceteraBinding alerts, prompts and the mail composer, plus PropellerSDK challenge counts,
 * to events the game can subscribe to. Initialize subscribes to the static binding events. Show
 * methods open native UI and raise their "showed" event straight away, and the callbacks raise the
 * matching "hided" event before the result. None of the events depend on an enable flag.
 * ShowUpdatePopup and OnPopupClick share updatePopupShowing, which decides where an alert click
 * goes.
 */
using UnityEngine;

public class IOSEtceteraProvider : MonoBehaviour
{
	public event AdAction FalseBackFromBackgroundEvent;

	public event AdActionString PopupButtonClickEvent;

	public event AdAction PopupCancelledEvent;

	public event AdActionString PromptWithOneFieldFinishedEvent;

	public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;

	public event AdAction PromptCancelledEvent;

	public event AdAction UpdatePopupFinnishedEvent;

	public event AdAction PopupShowedEvent;

	public event AdAction PopupHidedEvent;

	public event AdAction PromptShowedEvent;

	public event AdAction PromptHidedEvent;

	/// <summary>
	/// Pending, returned and issued challenge counts.
	/// </summary>
	public event System.Action<int, int, int> GetChallengeCountsEvent;

	/// <summary>
	/// Set while the update popup is open: its button ends the update popup, not a popup of the game.
	/// </summary>
	bool updatePopupShowing;
	private void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}

	public void OnUpdatePopupFinnished()
	{
		if(UpdatePopupFinnishedEvent != null) UpdatePopupFinnishedEvent();
	}

	/// <summary>
	/// The popup is hidden before its button is reported.
	/// </summary>
	public void OnPopupClick(string button)
	{
		if(PopupHidedEvent != null) PopupHidedEvent();
		// Example: after ShowUpdatePopup, pressing OK raises PopupHidedEvent, clears the flag and
		// raises UpdatePopupFinnishedEvent; PopupButtonClickEvent is not raised for that click.
		if(updatePopupShowing)
		{
			updatePopupShowing = false;
			OnUpdatePopupFinnished();
		}
		else if(PopupButtonClickEvent != null) PopupButtonClickEvent(button);
	}

	/// <summary>
	/// The one-field overload handles PromptFinished. PromptHidedEvent comes before the entered
	/// text.
	/// </summary>
	public void OnPomptFinished(string text)
	{
		if(PromptHidedEvent != null) PromptHidedEvent();
		if(PromptWithOneFieldFinishedEvent != null) PromptWithOneFieldFinishedEvent(text);
	}

	/// <summary>
	/// Handles TwoFieldPromptFinished, passing both fields in order.
	/// </summary>
	public void OnPomptFinished(string text1, string test2)
	{
		if(PromptHidedEvent != null) PromptHidedEvent();
		if(PromptWithTwoFieldFinishedEvent != null) PromptWithTwoFieldFinishedEvent(text1, test2);
	}

	public void OnPomptCancelled()
	{
		// A cancelled prompt is also reported as hidden first, so "hided" handlers run for every
		// prompt outcome.
		if(PromptHidedEvent != null) PromptHidedEvent();
		if(PromptCancelledEvent != null) PromptCancelledEvent();
	}

	/// <summary>
	/// The mail composer covered the game, so the coming resume is not a real one.
	/// </summary>
	public void MailComposerFinnished(string text)
	{
		Logger.Log("[IOSEtceteraProvider] MailComposerFinnished: " + text);
		OnFalseBackFromBackground();
	}

	public void Initialize(Transform parent)
	{
		// Reparents first, then subscribes through the parameterless overload.
		transform.parent = parent;
		Initialize();
	}

	public void Initialize()
	{
		// Static events: each Initialize call adds one more subscription, so each callback then
		// runs once per call.
		EtceteraBinding.AlertButtonClicked += OnPopupClick;
		EtceteraBinding.PromptFinished += OnPomptFinished;
		EtceteraBinding.TwoFieldPromptFinished += OnPomptFinished;
		EtceteraBinding.PromptCancelled += OnPomptCancelled;
		EtceteraBinding.MailComposerFinished += MailComposerFinnished;
		PropellerSDK.ChallengeCountsReceived += OnChallengeCounts;
	}

	void OnChallengeCounts(int pendingChallenges, int returnedChallenges, int issuedChallenges)
	{
		if(GetChallengeCountsEvent != null) GetChallengeCountsEvent(pendingChallenges, returnedChallenges, issuedChallenges);
	}

	public void ShowPopup(string title, string message, string[] buttons)
	{
		EtceteraBinding.ShowAlert(title, message, buttons);
		// Raised right after the request, not after a native confirmation.
		if(PopupShowedEvent != null) PopupShowedEvent();
	}

	/// <summary>
	/// One place holder gives a one-field prompt, more give a two-field prompt.
	/// </summary>
	public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		// placeHolders needs at least one entry; an empty array takes the else branch and fails at
		// index 0. Two or more entries use the first two.
		if(placeHolders.Length == 1)
		{
			EtceteraBinding.ShowPrompt(title, message, placeHolders[0], autocomplete);
		}
		else
		{
			EtceteraBinding.ShowPrompt(title, message, placeHolders[0], placeHolders[1], autocomplete);
		}
		if(PromptShowedEvent != null) PromptShowedEvent();
	}

	public void ShowUpdatePopup(string actualVersion, string updateDescription)
	{
		// Set before the alert opens, so the click it produces is routed to
		// UpdatePopupFinnishedEvent.
		updatePopupShowing = true;
		EtceteraBinding.ShowAlert(actualVersion, updateDescription, new string[] { "OK" });
		if(PopupShowedEvent != null) PopupShowedEvent();
	}

	public void DisplayAppInStore(string appId)
	{
		// appId is appended unchanged to the store address that is opened.
		Application.OpenURL("itms-apps://itunes.apple.com/app/id" + appId);
	}

	public bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		// Always returns true; the composer's result arrives later through MailComposerFinnished.
		EtceteraBinding.ShowMailComposer(toAddress, subject, text, isHTML);
		return true;
	}

	public bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		EtceteraBinding.ShowMailComposerWithAttachment(filePathToAttachment, attachmentMimeType, attachmentFilename, toAddress, subject, body, isHTML);
		return true;
	}

	public void GetChallengeCounts()
	{
		// The counts arrive later through OnChallengeCounts, which raises GetChallengeCountsEvent.
		PropellerSDK.GetChallengeCounts();
	}
}
