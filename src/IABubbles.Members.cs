using UnityEngine;
using System.Collections;

public partial class IABubbles {

	public bool InProgress {
		get { return isActive; }
	}

	public bool StartAd() {
		return false;
	}

	/// <summary>
	/// Stores the loaded resource, then calls its callback.
	/// </summary>
	private void OnResourceLoad(PMResource resource) {
	}

	/// <summary>
	/// Loads the file at path as a resource of the type, then calls the callback with the tag.
	/// </summary>
	private IEnumerator LoadResourcesFromFile(string path, PMResourceType type, string tag, ResourceLoaded callback) {
		yield return null;
	}
}
