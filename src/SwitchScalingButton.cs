using System.Collections;
using UnityEngine;

/// <summary>
/// Shows full scale when the state is on and 0.2 scale otherwise.
/// </summary>
[RequireComponent( typeof( ObserverCollider ) )]
public class SwitchScalingButton : SwitchButton
{
	protected override void Start()
	{
		base.Start();
		// Outside the editor, the scale is forced to 0.2 one frame after Start. This runs after
		// SetButtonVisualState has been applied in Start.
		if ( !Application.isEditor )
		{
			StartCoroutine( WaitForOneFrame() );

			IEnumerator WaitForOneFrame()
			{
				yield return null;
				transform.localScale = Vector3.one * .2f;
			}
		}
	}

	protected override void SetButtonVisualState()
	{
		transform.localScale = State ? Vector3.one : Vector3.one * .2f;
	}
}
