using UnityEngine;

/// <summary>
/// Native Android popups and prompts.
/// </summary>
public class AndroidEtceteraProvider : MonoBehaviour
{
}
