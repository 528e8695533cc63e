using UnityEngine;

/// <summary>
/// Native iOS popups, prompts and update notices. This class does not take the ids array that the
/// ad providers use.
/// </summary>
public class IOSEtceteraProvider : MonoBehaviour
{
	public event AdAction FalseBackFromBackgroundEvent;

	public event AdActionString PopupButtonClickEvent;

	public event AdAction PopupCancelledEvent;

	public event AdActionString PromptWithOneFieldFinishedEvent;

	/// <summary>
	/// A prompt with two fields reports both values at once through this two-string event.
	/// </summary>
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

	private void OnFalseBackFromBackground()
	{
	}

	public void OnUpdatePopupFinnished()
	{
	}

	public void OnPopupClick(string button)
	{
	}

	public void OnPomptFinished(string text)
	{
	}

	/// <summary>
	/// This overload handles the two-field prompt, and the overload above handles the one-field
	/// prompt.
	/// </summary>
	public void OnPomptFinished(string text1, string test2)
	{
	}

	public void OnPomptCancelled()
	{
	}

	public void MailComposerFinnished(string text)
	{
	}

	public void Initialize(Transform parent)
	{
	}

	public void Initialize()
	{
	}

	/// <summary>
	/// The button labels in the buttons array are what the popup reports back as the string in
	/// PopupButtonClickEvent.
	/// </summary>
	public void ShowPopup(string title, string message, string[] buttons)
	{
	}

	public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
	}

	public void ShowUpdatePopup(string actualVersion, string updateDescription)
	{
	}

	public void DisplayAppInStore(string appId)
	{
	}

	public void GetChallengeCounts()
	{
	}
}
