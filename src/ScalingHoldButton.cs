/*
 * A HoldButton that grows to full size over 0.05 seconds while held. On release it shrinks to
 * smallScale percent, so 20 gives 0.2.
 */
using System.Collections;
using UnityEngine;

[RequireComponent( typeof( ObserverCollider ) )]
public class ScalingHoldButton : HoldButton
{
	/// <summary>
	/// smallScale is static, so a change affects every instance.
	/// </summary>
	public static float smallScale = 20;
	private float animationTime = 0.05f;

	protected override void Start()
	{
		base.Start();
		if ( !Application.isEditor )
		{
			StartCoroutine( WaitForOneFrame() );

			IEnumerator WaitForOneFrame()
			{
				yield return null;
				transform.localScale = ( Vector3.one * smallScale ) / 100;
				iTween.ScaleTo( gameObject, Vector3.one, 0 );
			}
		}
	}

	protected override void ActionEnable()
	{
		base.ActionEnable();
        
		iTween.ScaleTo( gameObject, Vector3.one, animationTime );
	}

	protected override void ActionDisable()
	{
		base.ActionDisable();

        iTween.ScaleTo( gameObject, ( Vector3.one * smallScale ) / 100, animationTime );
	}
}
