/*
 * Base for text labels; it caches the exSpriteFont on this object in Awake for subclasses.
 */
using UnityEngine;

public class Label : MonoBehaviour
{
	protected exSpriteFont spriteFont;

	protected virtual void Awake()
	{
		spriteFont = GetComponent<exSpriteFont>();
	}
}
