/*
 * A DelayButton shown by position: enabling raises it 5 units and disabling lowers it 5. Outside
 * the editor, Start lowers it one frame after starting.
 */
using System.Collections;
using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public class MovingDelayButton : DelayButton
{
	protected override void Start()
	{
		base.Start();
		if ( !Application.isEditor )
		{
			StartCoroutine( WaitForOneFrame() );

			IEnumerator WaitForOneFrame()
			{
				yield return null;
				ActionDisable();
			}
		}
	}

	protected override void ActionEnable()
	{
		base.ActionEnable();
		transform.localPosition += Vector3.up * 5;
	}

	protected override void ActionDisable()
	{
		base.ActionDisable();
		transform.localPosition -= Vector3.up * 5;
	}
}
