using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class IABubbles {

	public bool InProgress {
		get { return isActive; }
	}

	/// <summary>
	/// Starts the bubbles once the icons are prepared, one bubble per tag of the "tags" setting
	/// ("tag.tag.tag"); false while loading or in progress.
	/// </summary>
	public bool StartAd() {
		if (bubblesManager == null || isActive) {
			return false;
		}
		isActive = true;
		gameObject.SetActive(true);
		bubblesManager.InitParameters(new Queue<string>(PlatformPluginObject.GetStringSettingsValue(gameObject.name, "tags").Split('.')));
		bubblesManager.StartBubbles();
		return true;
	}

	/// <summary>
	/// Calls the callback of the loaded resource with its type and tag.
	/// </summary>
	private void OnResourceLoad(PMResource resource) {
		resource.callback(resource.type, resource.tag);
	}

	/// <summary>
	/// Waits a frame for the file at path, then reports it loaded under the tag; the callbacks read
	/// the file themselves.
	/// </summary>
	private IEnumerator LoadResourcesFromFile(string path, PMResourceType type, string tag, ResourceLoaded callback) {
		yield return null;
		OnResourceLoad(new PMResource(type, tag, null, callback));
	}
}
