using UnityEngine;

/// <summary>
/// Propeller challenges on iOS.
/// </summary>
public class PropellerSDKProvider : MonoBehaviour
{
	/// <summary>
	/// Raised when the Propeller view that Launch opened is closed.
	/// </summary>
	public event AdAction EndGUIEvent;

	void Awake()
	{
		PropellerSDK.EndGUI += OnEndGUI;
	}

	public bool IsSupported()
	{
		return PropellerSDK.Supported;
	}

	/// <summary>
	/// Opens Propeller's view; false when it cannot be opened.
	/// </summary>
	public bool Launch()
	{
		return PropellerSDK.Launch();
	}

	/// <summary>
	/// Opens Propeller's view on the score of the match just played.
	/// </summary>
	public bool Launch(int score)
	{
		return PropellerSDK.Launch(score);
	}

	void OnEndGUI()
	{
		if(EndGUIEvent != null)
			EndGUIEvent();
	}
}
