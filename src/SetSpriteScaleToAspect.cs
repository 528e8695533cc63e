using UnityEngine;

/// <summary>
/// Scales the sprite between scaleMin at a 4:3 screen and scaleMax at a 16:9 one.
/// </summary>
public class SetSpriteScaleToAspect : MonoBehaviour {
	public exSprite sprite;
	public float scaleMin;
	public float scaleMax;
	
	void Awake()
	{
		float t = ( (float)Screen.width / Screen.height - 4f / 3f ) / ( 16f / 9f - 4f / 3f );
		float scale = Mathf.Lerp( scaleMin, scaleMax, t );
		sprite.Scale = new Vector3( scale, scale, sprite.Scale.z );
	}
}
