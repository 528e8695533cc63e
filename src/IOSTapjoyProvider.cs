using UnityEngine;

/// <summary>
/// Does not implement IAdsProvider; both Initialize overloads do nothing.
/// </summary>
public class IOSTapjoyProvider : MonoBehaviour
{
	
    public void Initialize(Transform parent, string[] ids)
    {
    }
    public void Initialize(string[] ids)
    {
    }
}
