using System.Collections.Generic;

/// <summary>
/// Values the game reads from the remote config. Only keys already present are updated by the
/// config.
/// </summary>
public class PublicConfig
{
	public static PublicConfig instance = new PublicConfig();

	public Dictionary<string, string> stringVariables = new Dictionary<string, string>();

	public Dictionary<string, float> floatVariables = new Dictionary<string, float>();
}
