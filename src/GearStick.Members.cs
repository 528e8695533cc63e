using System.Collections;
using UnityEngine;

public partial class GearStick
{
	/// <summary>
	/// Angle of the stick, set while it is dragged.
	/// </summary>
	private float currState;

	/// <summary>
	/// The game has started once the level clock runs.
	/// </summary>
	private IEnumerator WaitForGameStart()
	{
		while(GameManager.elapsedTime <= 0)
			yield return null;
		
		isStarted = true;
	}
}
