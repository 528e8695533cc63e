/*
 * Shows text in a bubble that slides on screen, loops an animation, and hides after duration
 * seconds. A new message cancels the pending hide, so the latest duration wins.
 * HideMessageImmediate also cancels the pending hide before moving off.
 */
using UnityEngine;

public class MessageBubble : MonoBehaviour
{
	public exSpriteBorder border;
	public exSpriteFont font;
	public ScreenEdgeAnimation offscreenAnimation;
	public LoopingAnimation animation;

	public void DisplayMessage( string text, float duration )
	{
		font.Text = text;
		// The border grows with the text, one unit per character.
		border.transform.localScale = new Vector3( text.Length, 1, 1 );
		offscreenAnimation.MoveOnscreen( true );
		animation.StartAnimating();
		CancelInvoke( "HideMessage" );
		Invoke( "HideMessage", duration );
	}
	
	public void HideMessage()
	{
		offscreenAnimation.MoveOffscreen();
		animation.StopAnimating();
	}
	
	public void HideMessageImmediate()
	{
		CancelInvoke( "HideMessage" );
		offscreenAnimation.MoveOffscreen( false );
		animation.StopAnimating();
	}
}
