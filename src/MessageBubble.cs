using UnityEngine;

public class MessageBubble : MonoBehaviour
{
	public exSpriteBorder border;
	public exSpriteFont font;
	public ScreenEdgeAnimation offscreenAnimation;
	public LoopingAnimation animation;

	/// <summary>
	/// Takes the message text and a duration in seconds.
	/// </summary>
	public void DisplayMessage( string text, float duration )
	{
	}
	
	public void HideMessage()
	{
	}
	
	public void HideMessageImmediate()
	{
	}
}
