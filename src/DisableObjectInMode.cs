/*
 * Activates the object and its children unless the LevelManager mode is listed in gameMode. It
 * checks on Awake and on each play-mode enable, and does nothing without a LevelManager.
 */
using UnityEngine;

public class DisableObjectInMode : MonoBehaviour
{
	public GameMode[] gameMode;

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
			bool state = true;
			foreach ( var item in gameMode )
			{
				if ( item == LevelManager.Instance.Mode )
				{
					state = false;
					break;
				}
			}
			gameObject.SetActiveRecursively( state );
		}
	}
}
