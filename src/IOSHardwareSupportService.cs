using System;
using System.Globalization;

/// <summary>
/// What the iOS device supports.
/// </summary>
public static class IOSHardwareSupportService
{
	/// <summary>
	/// Version of iOS the game runs on; 0.0 off a device.
	/// </summary>
	public static Version GetIosVerstion()
	{
		return new Version(PlistAndAppVerReader.GetOSVersion().ToString("0.0", CultureInfo.InvariantCulture));
	}
}
