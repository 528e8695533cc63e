using UnityEngine;

/// <summary>
/// A loaded resource with its tag, and the callback to call once it is stored.
/// </summary>
public class PMResource
{
	public PMResourceType type;
	public string tag;
	public Texture2D texture;
	public ResourceLoaded callback;

	public PMResource(PMResourceType type, string tag, Texture2D texture, ResourceLoaded callback)
	{
		this.type = type;
		this.tag = tag;
		this.texture = texture;
		this.callback = callback;
	}
}
