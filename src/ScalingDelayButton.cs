/*
 * A DelayButton shown by size: it is at full scale when enabled and at smallScale, 0.2 by default,
 * when disabled. Outside the editor, Start shrinks it one frame after starting.
 */
using System.Collections;
using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public class ScalingDelayButton : DelayButton
{
	public float smallScale = 0.2f;
	
	protected override void Start()
	{
		base.Start();
		if ( !Application.isEditor )
		{
			StartCoroutine( WaitForOneFrame() );
			
			IEnumerator WaitForOneFrame()
			{
				yield return null;
				transform.localScale = Vector3.one * smallScale;
			}
		}
	}

	protected override void ActionEnable()
	{
		base.ActionEnable();
		transform.localScale = Vector3.one;
	}

	protected override void ActionDisable()
	{
		base.ActionDisable();
		transform.localScale = Vector3.one * smallScale;
	}
}
