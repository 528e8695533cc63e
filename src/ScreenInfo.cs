using System.Collections.Generic;

/// <summary>
/// What the ads know of one screen.
/// </summary>
public class ScreenInfo
{
	public StaticContainer.ScreenResolutionType ResolutionType;
}

/// <summary>
/// Screens by width.
/// </summary>
public class ScreenInfoBase
{
	public Dictionary<int, ScreenInfo> Screen = new Dictionary<int, ScreenInfo>();
}
