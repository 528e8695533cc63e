/*
 * Loads textures by tag from a URL or a local file, keeps them in one dictionary and reports each
 * outcome through static events. The static methods forward to the instance set in Awake, so that
 * Awake has to run before any of them is called. Only the bubbles type clears anything, and
 * ClearResources without a type clears the same textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class PMResourcesManager : MonoBehaviour
{
	public static event ResourceLoaded PMResorcesLoadedEvent;
	public static event ResourceLoaded FailToLoadUrlPMResourceEvent;
	public static event ResourceLoaded FailToLoadPMResourceEvent;

	/// <summary>
	/// Keyed by tag: a second icon loaded under the same tag replaces the first.
	/// </summary>
	Dictionary<string, Texture2D> bubbleIcons;
	
	public static PMResourcesManager instance;
	
	void OnResourcesLoaded(PMResourceType type, string tag)
	{
		if(PMResorcesLoadedEvent != null) PMResorcesLoadedEvent(type, tag);
	}
	
	void OnFailToLoadUrlResource(PMResourceType type, string tag)
	{
		if(FailToLoadUrlPMResourceEvent != null) FailToLoadUrlPMResourceEvent(type, tag);
	}
	
	void OnFailToLoadResource(PMResourceType type, string tag)
	{
		if(FailToLoadPMResourceEvent != null) FailToLoadPMResourceEvent(type, tag);
	}
	
	void Awake()
	{
		instance = this;
		bubbleIcons = new Dictionary<string, Texture2D>();
	}
	
	public static void ClearResources(PMResourceType type)
	{
		if(type == PMResourceType.bubbles) instance.clearBubbleResources();
	}
	
	public static void ClearResources()
	{
		instance.clearResources();
	}
	
	public static void TryLoadResourceFromUrl(PMResourceType type, string tag, string url)
	{
		instance.tryLoadResourceFromUrl(type, tag, url);
	}
	
	public static void TryLoadResourceFromPath(PMResourceType type, string tag, string path)
	{
		instance.tryLoadResourceFromPath(type, tag, path);
	}

	/// <summary>
	/// The texture loaded under the tag; null when there is none.
	/// </summary>
	public static Texture2D GetResource(string tag)
	{
		Texture2D texture;
		instance.bubbleIcons.TryGetValue(tag, out texture);
		return texture;
	}
		
	void clearBubbleResources()
	{
		// Each texture is destroyed to free its memory before the entries are removed.
		foreach(Texture2D texture in bubbleIcons.Values) Destroy(texture);
		bubbleIcons.Clear();
	}
	
	void clearResources()
	{
		clearBubbleResources();
	}
	
	void tryLoadResourceFromUrl(PMResourceType type, string tag, string url)
	{
		StartCoroutine(LoadFromUrl(type, tag, url));
	}

	IEnumerator LoadFromUrl(PMResourceType type, string tag, string url)
	{
		WWW www = new WWW(url);
		yield return www;
		// On a download error nothing is stored and only the URL fail event is raised.
		if(!string.IsNullOrEmpty(www.error))
		{
			OnFailToLoadUrlResource(type, tag);
			yield break;
		}
		bubbleIcons[tag] = www.texture;
		OnResourcesLoaded(type, tag);
	}
	
	void tryLoadResourceFromPath(PMResourceType type, string tag, string path)
	{
		// The 2x2 size is only a starting size; LoadImage resizes the texture to fit the image. A
		// missing file, or bytes that are not an image, raise the fail event and store nothing.
		Texture2D texture = new Texture2D(2, 2);
		if(!File.Exists(path) || !texture.LoadImage(File.ReadAllBytes(path)))
		{
			OnFailToLoadResource(type, tag);
			return;
		}
		bubbleIcons[tag] = texture;
		OnResourcesLoaded(type, tag);
	}
}
