using System;

/// <summary>
/// What the iOS device supports.
/// </summary>
public static class IOSHardwareSupportService
{
	/// <summary>
	/// Version of iOS the game runs on; 0.0 when it is not known.
	/// </summary>
	public static Version GetIosVerstion()
	{
		return new Version(0, 0);
	}
}
