using UnityEngine;

/// <summary>
/// Tapjoy session for Android; ids[0] is the Tapjoy app id.
/// </summary>
public class AndroidTapjoyProvider : MonoBehaviour {

	#region Initialization
	
	public void Initialize(Transform parent, string[] ids) {
		transform.parent = parent;
		Initialize(ids);
	}
	
	public void Initialize(string[] ids) {
		TapjoyPlugin.RequestTapjoyConnect(ids[0]);
	}
	
	#endregion
}
