using UnityEngine;

/// <summary>
/// The Valvitix prompt shown through IPlatformPluginManager.ShowValvitixPrompt.
/// </summary>
public class ValvitixPrompt : MonoBehaviour
{
}
