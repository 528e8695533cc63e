/*
 * Activates the object and its children in Sandbox mode when ActiveInSandbox is set, and outside
 * Sandbox when it is not. It checks on Awake and each play-mode enable, and does nothing without a
 * LevelManager.
 */
using UnityEngine;

public class ToggleObjectInSandboxMode : MonoBehaviour
{
	public bool ActiveInSandbox;

    private void Awake()
	{
		SetObjectState();
	}

	private void OnEnable()
	{
		if(Application.isPlaying)
		SetObjectState();
	}

	private void SetObjectState()
	{
		if ( LevelManager.Instance != null )
		{
			if ( LevelManager.Instance.Mode != GameMode.Sandbox )
				gameObject.SetActiveRecursively( !ActiveInSandbox );
			else
				gameObject.SetActiveRecursively( ActiveInSandbox );
		}
	}
}
