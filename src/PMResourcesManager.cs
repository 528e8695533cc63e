using UnityEngine;
using System.Collections.Generic;

public class PMResourcesManager : MonoBehaviour
{
	/// <summary>
	/// Static events hold their subscribers until they unsubscribe, even after the subscriber's
	/// object is destroyed.
	/// </summary>
	public static event ResourceLoaded PMResorcesLoadedEvent;
	public static event ResourceLoaded FailToLoadUrlPMResourceEvent;
	public static event ResourceLoaded FailToLoadPMResourceEvent;

	/// <summary>
	/// Keyed by tag, so a second icon loaded under the same tag must replace or be refused.
	/// </summary>
	Dictionary<string, Texture2D> bubbleIcons;
	
	public static PMResourcesManager instance;
	
	void OnResourcesLoaded(PMResourceType type, string tag)
	{
		// Each raiser checks for null, because invoking an event with no subscribers throws.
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
	
	/// <summary>
	/// Each public static method has a lowercase instance counterpart below.
	/// </summary>
	public static void ClearResources(PMResourceType type)
	{
	}
	
	public static void ClearResources()
	{
	}
	
	public static void TryLoadResourceFromUrl(PMResourceType type, string tag, string url)
	{
	}
	
	public static void TryLoadResourceFromPath(PMResourceType type, string tag, string path)
	{
	}
		
	void clearBubbleResources()
	{
	}
	
	void clearResources()
	{
	}
	
	void tryLoadResourceFromUrl(PMResourceType type, string tag, string url)
	{
	}
	
	void tryLoadResourceFromPath(PMResourceType type, string tag, string path)
	{
	}
}
