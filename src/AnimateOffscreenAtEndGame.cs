/*
 * Slides an element off screen whenever GameManager starts an animation. With
 * placeOnScreenAtEndGame set, Start first initialises the animation and hides the element, and a
 * finished game brings it back on screen. The static subscriptions follow OnEnable and OnDisable.
 */
using UnityEngine;

public class AnimateOffscreenAtEndGame : MonoBehaviour
{
	public ScreenEdgeAnimation offscreenAnim;
	public bool placeOnScreenAtEndGame = false;

	private void Start()
	{
		if ( placeOnScreenAtEndGame )
		{
			offscreenAnim.Init();
			offscreenAnim.MoveOffscreen();
		}
	}

	private void OnEnable()
	{
		GameManager.AnimationStarted += HandleAnimationStarted;
		GameManager.GameFinished += HandleGameFinished;
	}

	private void OnDisable()
	{
		GameManager.AnimationStarted -= HandleAnimationStarted;
		GameManager.GameFinished -= HandleGameFinished;
	}

	private void HandleAnimationStarted()
	{
		offscreenAnim.MoveOffscreen();
	}
	
	private void HandleGameFinished()
	{
		if ( placeOnScreenAtEndGame ) offscreenAnim.MoveOnscreen( true );
	}
}
