using UnityEngine;

/// <summary>
/// Both Initialize overloads are empty, so this provider never does anything.
/// </summary>
public class AndroidTapjoyProvider : MonoBehaviour {

	#region Initialization
	
	public void Initialize(Transform parent, string[] ids) {

	}
	
	public void Initialize(string[] ids) {

	}
	
	#endregion
}
