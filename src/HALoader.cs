using UnityEngine;

/// <summary>
/// Interactive ad of the common interactive tag.
/// </summary>
public class HALoader : MonoBehaviour, IInteractiveAd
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

	public bool StartAd() {
		return false;
	}

	public void EndAd() {
	}
}
