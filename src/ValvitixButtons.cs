using System.Collections.Generic;

/// <summary>
/// Tags of the Valvitix buttons.
/// </summary>
public static class ValvitixButtons
{
	public static IEnumerable<string> ButtonTags = new string[0];
}

/// <summary>
/// State of one Valvitix button.
/// </summary>
public class ValvitixButtonParams
{
	public bool Active;
}
