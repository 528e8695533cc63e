/*
 * Shows short text messages through a small pool of MessageLabel instances used round robin,
 * alongside a matching pool of MessageBubbles. Start clamps the pool to between 1 and 20 and fills
 * both arrays with the scene originals plus copies. The public DisplayMessage overloads fill in
 * defaults for style, position and duration, and all end in the private one, which places, styles
 * and animates the next label. When the game finishes, every label stops and every bubble hides at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MessageDisplayManager : MonoBehaviour
{
	public MessageLabel label;
	public MessageLabel[] labels;

	public MessageBubble messageBubble;
	public MessageBubble[] messageBubbles;
	
	private float displayMessageDurationDefault = 3f;
	
	private Camera guiCamera;
	
    public int messageElementPool = 5;

    private int labelIndex;
    private int bubbleIndex;
    
	public class Message
	{
		public int priority;
		public string text;
		public int index;
	}
	
	private MessageBubble currentBubble;
	private float bubbleMessageZIncrease = 0.5f;
	
	List<Message> messages;
	
	private static MessageDisplayManager instance;
	
	// Use this for initialization
	private void Start()
    {
        // Clamping keeps at least one slot, so the modulo in DisplayMessage never divides by zero:
        // 0 becomes 1, and 50 becomes 20.
        messageElementPool = Mathf.Clamp( messageElementPool, 1, 20 );
        InitializeLabelInstances();
    }

    private void HandleGameFinished()
    {
        foreach ( MessageLabel messageLabel in labels )
        {
            messageLabel.StopAnimation();
        }
        foreach ( MessageBubble bubble in messageBubbles )
        {
            bubble.HideMessageImmediate();
        }
    }

    /// <summary>
    /// Fills labels and messageBubbles with label, messageBubble and copies of them, messageElementPool of each.
    /// </summary>
    private void InitializeLabelInstances()
    {
        instance = this;
        labels = new MessageLabel[messageElementPool];
        messageBubbles = new MessageBubble[messageElementPool];
        for ( int i = 0; i < messageElementPool; i++ )
        {
            // Slot 0 reuses the scene object; the others are copies placed under the same parent.
            labels[i] = i == 0 ? label : (MessageLabel)Instantiate( label );
            labels[i].transform.parent = label.transform.parent;
            labels[i].AnimationFinished += HandleAnimationFinished;
            messageBubbles[i] = i == 0 ? messageBubble : (MessageBubble)Instantiate( messageBubble );
            messageBubbles[i].transform.parent = messageBubble.transform.parent;
        }
        GameManager.GameFinished += HandleGameFinished;
    }

    private void HandleAnimationFinished( Message message )
    {
        print( "Finished: " + message.index );
    }

    private void HideAllIcons()
    {
        label.HideAllIcons();
    }

    public void DisplayMessage( string message )
    {
        DisplayMessage( message, displayMessageDurationDefault );
    }

    public void DisplayMessage( string message, float duration )
    {
        // Giving only a duration places the message at (0, 3.5, 0); the style-and-duration
        // overload uses the origin instead.
        DisplayMessage( message, MessageStyle.Default, new Vector3( 0, 3.5f, 0 ), duration );
    }

    public void DisplayMessage( string message, Vector3 position )
    {
        DisplayMessage( message, MessageStyle.Default, position, displayMessageDurationDefault );
    }

    public void DisplayMessage( string message, MessageStyle style )
    {
        DisplayMessage( message, style, displayMessageDurationDefault );
    }

    public void DisplayMessage( string message, MessageStyle style, Vector3 position )
    {
        DisplayMessage( message, style, position, displayMessageDurationDefault );
    }

    public void DisplayMessage( string message, MessageStyle style, float duration )
    {
        DisplayMessage( message, style, Vector3.zero, duration );
    }

    public void DisplayMessage( string messageText, MessageStyle style, Vector3 position, float duration )
    {
        Message message = new Message();
        message.text = messageText;
        // The index records which label slot shows the message.
        message.index = labelIndex;

        DisplayMessage( message, position, duration, style );
    }

    private void DisplayMessage( Message message, Vector3 position, float duration, MessageStyle style )
    {
        labels[labelIndex].transform.position = position;
        labels[labelIndex].ApplyStyle( style );
        labels[labelIndex].StartAnimation( duration, message );

        // Advances round robin: with 5 labels, index 4 goes back to 0, so a sixth message reuses
        // the first label.
        labelIndex = ++labelIndex % labels.Length;
    }
    
    public void HideBubble( int bubbleId )
    {
        // bubbleId indexes the pool, so it must lie from 0 to messageElementPool minus 1.
        messageBubbles[bubbleId].HideMessage();
    }
}
