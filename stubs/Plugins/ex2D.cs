// Stand-in for ex2D (2D sprite and font plugin for Unity): the sprite, font, border, animation, clipping and camera components with the members src/ uses; they draw nothing.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
	// Size of the sprite in world units (set by whoever builds the object).
	public float Height = 1f;

	public Vector3 Scale { get { return transform.localScale; } set { transform.localScale = value; } }
	public Vector3 Position { get { return transform.position; } set { transform.position = value; } }
	public Transform MainTransform { get { return transform; } }
}

public class exSpriteFont : MonoBehaviour
{
	public Color color = Color.white;
	public string Text = "";
}

public class exSpriteBorder : MonoBehaviour
{
	public Color color = Color.white;
	public Vector4 border;
	public float BorderMargin;
}

public class exSpriteAnimation : MonoBehaviour
{
}

public class exClipping : MonoBehaviour
{
	// The range last asked for (xMin, xMax, yMin, yMax).
	public Vector4 Range { get; private set; }

	public void ChangeClippingRange(Vector4 range) { Range = range; }
}

public class exMainCamera : MonoBehaviour
{
	public static bool IsStatic;
}
