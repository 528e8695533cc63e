using System.Collections;
using UnityEngine;

/// <summary>
/// Label that shows a style icon and raises AnimationFinished once its timer runs out.
/// </summary>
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
        // Icon 0 is shown by default.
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
        MessageIcon iconSprite = style.icon;
        GameObject icon = null;
        
        // icons needs at least three entries, for none, exclamation and thumbs-up.
        switch ( iconSprite )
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
        // The icon moves left by 60 units per character, offset 4.5 to the right. For example, 3
        // characters puts it at x = -175.5.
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
        // Earlier animations are not stopped, so overlapping calls each finish in turn.
        StartCoroutine( DisplayMessageAnimation( message ) );
	}

	public void StopAnimation()
	{
		StopAllCoroutines();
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
		while(currentTime < displayMessageAnimationDuration)
		{
			// Frame time is scaled by 60. For example, a duration of 3 ends after about 3 frames
			// at 60 fps.
			currentTime += Time.deltaTime * 60;
			yield return null;
		}

		OnAnimationFinished(message);
    }
}
