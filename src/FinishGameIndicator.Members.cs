using UnityEngine;

public partial class FinishGameIndicator
{
	/// <summary>
	/// True when the finish indicator is to be shown: the level has a target speed window.
	/// </summary>
	private bool CheckState()
	{
		return Glob.LevelData.TargetSpeedWindow > 0;
	}
}
