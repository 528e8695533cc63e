using UnityEngine;

/// <summary>
/// Base for components that keep references to other components; subclasses override Awake.
/// </summary>
public class StoringMonoBehaviour : MonoBehaviour
{
	protected virtual void Awake()
	{
	}
}
