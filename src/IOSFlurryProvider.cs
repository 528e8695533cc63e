using UnityEngine;

/// <summary>
/// Flurry analytics for iOS. It has no ad events and no cache state, only initialization.
/// </summary>
public class IOSFlurryProvider : MonoBehaviour
{
	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = api key
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = api key
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
		FlurryBinding.startSession(ids[0]);
	}
}
