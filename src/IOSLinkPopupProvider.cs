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

	private string title;

	private string message;

	private string link;

	private IOSEtceteraProvider etcetera;
	private bool isCached;

	public event AdAction FalseBackFromBackgroundEvent;

	public event AdAction AdFailEvent;

	public event AdAction EndOfAdEvent;

	public event AdAction EndOfMoreGamesEvent;

	public event AdAction BannerHideEvent;

	public event AdAction BannerIsNotShownEvent;

	private void CheckPopupContent()
	{
		haveContent = !string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(link) && buttons.Length > 0;
		isCached = haveContent;
	}

	/// <summary>
	/// This receives the label of the button the user pressed in the popup.
	/// </summary>
	private void ClickButton(string button)
	{
		etcetera.PopupButtonClickEvent -= ClickButton;
		isAdShow = false;
		// The first button opens the link.
		if(button == buttons[0])
		{
			Application.OpenURL(link);
			OnFalseBackFromBackground();
		}
		else
		{
			OnEndOfAd();
		}
	}

	private void OnFalseBackFromBackground()
	{
		if(isProviderEnable && FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	private void OnAdFail()
	{
		if(isProviderEnable && AdFailEvent != null)
		{
			AdFailEvent();
		}
	}

	private void OnEndOfAd()
	{
		if(isProviderEnable && EndOfAdEvent != null)
		{
			EndOfAdEvent();
		}
	}

	private void OnEndOfMoreGames()
	{
		if(isProviderEnable && EndOfMoreGamesEvent != null)
		{
			EndOfMoreGamesEvent();
		}
	}

	private void OnBannerHide()
	{
		if(isProviderEnable && BannerHideEvent != null)
		{
			BannerHideEvent();
		}
	}

	private void OnBannerNotShown()
	{
		if(isProviderEnable && BannerIsNotShownEvent != null)
		{
			BannerIsNotShownEvent();
		}
	}

	/// <summary>
	/// Initialize the specified parent and ids.
	/// ids[0] = title, ids[1] = message, ids[2] = link, the rest = button labels (the first opens the link)
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(Transform parent, string[] ids)
	{
		Initialize(ids);
	}

	/// <summary>
	/// Initialize the specified ids.
	/// ids[0] = title, ids[1] = message, ids[2] = link, the rest = button labels (the first opens the link)
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public void Initialize(string[] ids)
	{
		title = ids[0];
		message = ids[1];
		link = ids[2];
		buttons = new string[ids.Length - 3];
		System.Array.Copy(ids, 3, buttons, 0, buttons.Length);
		isProviderEnable = true;
		CheckPopupContent();
	}

	/// <summary>
	/// Switches the provider on or off.
	/// </summary>
	public bool IsProviderEnable
	{
		get { return isProviderEnable; }
		set
		{
			isProviderEnable = value;
		}
	}

	public bool IsCached
	{
		get { return isCached; }
	}

	public bool IsAdShowed
	{
		get { return isAdShow; }
	}

	public bool IsBannerShowed
	{
		get { return false; }
	}

	public AdType[] GetAdTypes()
	{
		return new AdType[] { AdType.fullscreen };
	}

	/// <summary>
	/// The popup is shown by the scene's IOSEtceteraProvider.
	/// </summary>
	public bool ShowAd()
	{
		etcetera = (IOSEtceteraProvider)FindObjectOfType(typeof(IOSEtceteraProvider));
		if(!isProviderEnable || !isCached || etcetera == null)
		{
			return false;
		}
		isAdShow = true;
		etcetera.PopupButtonClickEvent += ClickButton;
		etcetera.ShowPopup(title, message, buttons);
		return true;
	}

	public bool ShowAd(AdType type)
	{
		return ShowAd();
	}

	public bool ShowMoreGames()
	{
		return false;
	}

	public bool ShowBanner(BannerPosition bannerPosition)
	{
		OnBannerNotShown();
		return false;
	}

	public bool HideBanner()
	{
		return false;
	}
}
