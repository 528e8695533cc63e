using UnityEngine;

public partial class FinishGameIndicator
{
	/// <summary>
	/// True when the finish indicator is to be shown.
	/// </summary>
	private bool CheckState()
	{
		return false;
	}
}
