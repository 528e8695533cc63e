using UnityEngine;

/// <summary>
/// HeyZap provider for iOS. It tracks a single cache flag for all of its ads.
/// </summary>
public class IOSHeyZapProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	private bool isCached;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	private void OnFalseBackFromBackground()
	{
	}

	private void OnAdFail()
	{
	}

	private void OnEndOfAd()
	{
	}

	private void OnEndOfMoreGames()
	{
	}

	private void OnBannerHide()
	{
	}

	private void OnBannerNotShown()
	{
	}

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = ""
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = ""
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
	}

	/// <summary>
	/// This property has only a setter, so the enabled state cannot be read back.
	/// </summary>
	public bool IsProviderEnable
	{
		set
		{
		}
	}

	/// <summary>
	/// Ad state changes arrive as a state string together with a tag, and are handled in one place
	/// here.
	/// </summary>
	private void HandleAdState(string adState, string tag)
	{
	}
}
