using UnityEngine;

/// <summary>
/// Screen class of the device.
/// </summary>
public static class AspectManager
{
	/// <summary>
	/// True on high-resolution screens, taken as a longer side of 960 pixels or more.
	/// </summary>
	public static bool HasHD
	{
		get { return Mathf.Max( Screen.width, Screen.height ) >= 960; }
	}
}
