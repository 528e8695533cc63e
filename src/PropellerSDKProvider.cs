using UnityEngine;

/// <summary>
/// Propeller challenges on iOS.
/// </summary>
public class PropellerSDKProvider : MonoBehaviour
{
	public bool IsSupported()
	{
		return PropellerSDK.Supported;
	}
}
