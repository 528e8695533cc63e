/*
 * A label that shows one message for a set duration with an icon chosen by the style. Afterwards
 * it clears its text and icons and raises AnimationFinished with that message. ApplyStyle picks
 * the icon, StartAnimation sets the text and starts the timer coroutine, and StopAnimation cancels
 * it all at once.
 */
using System.Collections;
using UnityEngine;

public class MessageLabel : Label
{
	public event System.Action<MessageDisplayManager.Message> AnimationFinished;

    /// <summary>
    /// The display message animation duration.
    /// </summary>
    private float displayMessageAnimationDuration = 1;

    public GameObject[] icons;
    private GameObject activeIcon;

    private MessageDisplayManager.Message message;

    private void Start()
    {
        // Until a style is applied, the first icon, used for no icon, is the active one.
        activeIcon = icons[0];
        activeIcon.SetActive( true );
    }

    public void HideAllIcons()
    {
        foreach ( GameObject icon in icons )
        {
            icon.SetActive( false );
        }
    }

    public void ApplyStyle( MessageStyle style )
    {
        HideAllIcons();
        GameObject icon = null;
        
        // icons needs at least three entries, for None, Warning and thumbsUp in that order.
        switch ( style.icon )
        {
            case MessageIcon.None:
                    icon = icons[0];
                break;
            case MessageIcon.Warning:
                    icon = icons[1];
                break;
            case MessageIcon.thumbsUp:
                    icon = icons[2];
                break;
        }
        icon.SetActive( true );
        activeIcon = icon;
        
        SetIconPlacement();
    }

    private void SetIconPlacement( )
    {
        // The icon moves 60 units left per character, then 4.5 right: a 3-letter text puts it at x
        // = -175.5.
        activeIcon.transform.localPosition = spriteFont.Text.Length * 60 * Vector3.left + Vector3.right * 4.5f;
    }

    private void HandleGameOver()
    {
        HideAllIcons();
    }
    
	public void StartAnimation(float duration, MessageDisplayManager.Message message)
	{
        this.message = message;
		displayMessageAnimationDuration = duration;
        spriteFont.Text = message.text;
        // Placement is redone here because ApplyStyle ran before the new text was set.
        SetIconPlacement();
        StartCoroutine( DisplayMessageAnimation( message ) );
	}

	public void StopAnimation()
	{
		// Stopping the timer as well means AnimationFinished is not raised for the message that
		// was cut short.
		StopAllCoroutines();
		spriteFont.Text = string.Empty;
		HideAllIcons();
	}

	private void OnAnimationFinished(MessageDisplayManager.Message message)
	{
		if (AnimationFinished != null)
		{
			AnimationFinished(message);
		}
	}

    private IEnumerator DisplayMessageAnimation( object param )
    {
		float currentTime = 0;
		// Counts frame time, so with a duration of 3 the label clears on the first frame where the
		// summed deltaTime reaches 3.
		while(currentTime < displayMessageAnimationDuration)
		{
			currentTime += Time.deltaTime;
			yield return null;
		}

		// The text and icon stay for the duration, then the label is cleared.
		spriteFont.Text = string.Empty;
		HideAllIcons();

		OnAnimationFinished((MessageDisplayManager.Message)param);
    }
}
