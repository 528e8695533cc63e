using UnityEngine;

/// <summary>
/// Holds a sprite and a scale range; Awake does nothing with them.
/// </summary>
public class SetSpriteScaleToAspect : MonoBehaviour {
	public exSprite sprite;
	public float scaleMin;
	public float scaleMax;
	
	void Awake()
	{
	}
}
