using UnityEngine;

/// <summary>
/// The Valvitix prompt shown through IPlatformPluginManager.ShowValvitixPrompt: a popup that invites
/// the player to the other Valvitix games. Its answer comes as a popup button click.
/// </summary>
public class ValvitixPrompt : MonoBehaviour
{
	public string title = "Valvitix";
	public string message = "Try our other games!";
	public string[] buttons = new string[] { "More games", "Later" };

	/// <summary>
	/// Shows the popup once per install, or again when asked to show it now.
	/// </summary>
	public bool Show(IPlatformPluginManager platform, bool now)
	{
		if (!now && PlayerPrefs.GetString("ValvitixPromptShown", "False") == "True")
			return false;
		PlayerPrefs.SetString("ValvitixPromptShown", "True");
		platform.ShowPopup(title, message, buttons);
		return true;
	}
}
