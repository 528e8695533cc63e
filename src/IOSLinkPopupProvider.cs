using UnityEngine;

/// <summary>
/// Provider that shows a link popup in place of an ad. The button labels in buttons describe the
/// choices offered.
/// </summary>
public class IOSLinkPopupProvider : MonoBehaviour, IAdsProvider
{
	private bool isProviderEnable;

	private bool isAdShow;

	/// <summary>
	/// haveContent is kept apart from isCached, so popup content being present is a separate state
	/// from the ad being cached.
	/// </summary>
	private bool haveContent;

	private string[] buttons;

	private bool isCached;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	private void CheckPopupContent()
	{
	}

	/// <summary>
	/// This receives the label of the button the user pressed in the popup.
	/// </summary>
	private void ClickButton(string button)
	{
	}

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
}
