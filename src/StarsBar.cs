/*
 * Shows elapsed whole seconds and moves an animated star highlight from three stars to two to one
 * as the 3-star and 2-star times pass. currentStar tracks the stage from 1 to 3, and it and the
 * text are reset on each level load.
 */
using UnityEngine;

public class StarsBar : MonoBehaviour
{
	[System.Serializable]
	public class Stars
	{
		public exSpriteAnimation threeStars;
		public exSpriteAnimation twoStars;
		public exSpriteAnimation oneStar;
	}
	
	public exSpriteFont elapsedTime;
	public Stars stars;

	private LoopingAnimation starAnimation;
	/// <summary>
	/// This is 0 until the first level load, so no star changes happen before then.
	/// </summary>
	private int currentStar;

	private void Start()
	{
		LevelManager.LevelLoaded += LevelLoaded;
	}
	
	private void Update()
	{
		CheckStar();
	}

	private void CheckStar()
	{
		// The time is truncated: 12.9 seconds shows 12.
		elapsedTime.Text = ((int)GameManager.elapsedTime).ToString();
		// Star 1 lasts until the 3-star time, star 2 until the 2-star time.
		if ( currentStar == 1 && GameManager.elapsedTime >= Glob.LevelData.TimeFor3Stars )
			ManageCurrentStar( stars.twoStars, stars.threeStars, 2 );
		else if ( currentStar == 2 && GameManager.elapsedTime >= Glob.LevelData.TimeFor2Stars )
			ManageCurrentStar( stars.oneStar, stars.twoStars, 3 );
	}

	private void ManageCurrentStar(exSpriteAnimation nextStar, exSpriteAnimation previousStar, int starID)
	{
		previousStar.GetComponent<LoopingAnimation>().StopAnimating();
		starAnimation = nextStar.GetComponent<LoopingAnimation>();
		starAnimation.StartAnimating();
		currentStar = starID;
	}

	private void LevelLoaded()
	{
		elapsedTime.Text = "0";
		if ( starAnimation != null ) starAnimation.StopAnimating();
		currentStar = 1;
	}
}
