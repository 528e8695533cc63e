using UnityEngine;

/// <summary>
/// In-app billing on Android.
/// </summary>
public class AndroidIABProvider : MonoBehaviour
{
}
