using UnityEngine;

/// <summary>
/// Shows the elapsed time and tracks the current star.
/// </summary>
public class StarsBar : MonoBehaviour
{
	[System.Serializable]
	public class Stars
	{
	}
	
	public exSpriteFont elapsedTime;
	public Stars stars;

	private LoopingAnimation starAnimation;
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
	}

	private void ManageCurrentStar(exSpriteAnimation nextStar, exSpriteAnimation previousStar, int starID)
	{
		currentStar = starID;
	}

	private void LevelLoaded()
	{
		elapsedTime.Text = "0";
		// Star numbering starts at 1 on each level load.
		currentStar = 1;
	}
}
