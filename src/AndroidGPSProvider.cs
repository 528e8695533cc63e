using UnityEngine;

/// <summary>
/// Google Play game services on Android: leaderboards and achievements.
/// </summary>
public class AndroidGPSProvider : MonoBehaviour
{
}
