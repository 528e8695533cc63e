using UnityEngine;

/// <summary>
/// Interactive ad of game images, under the common interactive tag.
/// </summary>
public class GameMagesLoader : MonoBehaviour, IInteractiveAd
{
	private bool isActive;

	public event AdAction WasFinishedEvent;

	private void OnWasFinished() {
		if (WasFinishedEvent != null) {
			WasFinishedEvent();
		}
	}

	public bool InProgress {
		get { return isActive; }
	}

	public void Init(Transform parent) {
	}

	/// <summary>
	/// False while the ad is in progress.
	/// </summary>
	public bool StartAd() {
		if (isActive) {
			return false;
		}
		isActive = true;
		return true;
	}

	public void EndAd() {
		isActive = false;
		OnWasFinished();
	}
}
