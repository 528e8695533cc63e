/// <summary>
/// Content of the native iOS 7 popup with an app icon.
/// </summary>
public class IOS7PopupData
{
	public string title;
	public string message;
	public string[] buttons;
	/// <summary>
	/// The icon as PNG bytes.
	/// </summary>
	public byte[] iconData;
	public string productName;
}

/// <summary>
/// The native iOS 7 popup with an app icon.
/// </summary>
public static class IOS7Popup
{
	/// <summary>
	/// The pressed button comes back as the OnClickButton(label) message.
	/// </summary>
	public static void Show(IOS7PopupData popupData)
	{
		IOSNative.ShowPopupWithIcon(popupData.title, popupData.message, popupData.buttons, popupData.iconData, popupData.productName);
	}
}
