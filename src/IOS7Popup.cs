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
	public static void Show(IOS7PopupData popupData)
	{
	}
}
