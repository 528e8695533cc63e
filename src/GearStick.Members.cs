using System.Collections;
using UnityEngine;

public partial class GearStick
{
	/// <summary>
	/// Angle of the stick, set while it is dragged.
	/// </summary>
	private float currState;

	private IEnumerator WaitForGameStart()
	{
		yield break;
	}
}
