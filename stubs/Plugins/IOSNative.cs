// Stand-in for the game's own native iOS 7 popup with an app icon (Objective-C linked into the iOS build; it answers with
// UnitySendMessage): the popup stays open until the host or a test presses one of its buttons.
public static class IOSNative
{
	// Host/test: the title of the open popup (null when none) and its icon as PNG bytes.
	public static string Showing { get; private set; }
	public static byte[] ShowingIcon { get; private set; }

	public static void ShowPopupWithIcon(string title, string message, string[] buttons, byte[] iconData, string productName)
	{
		Showing = title;
		ShowingIcon = iconData;
	}

	// Host/test presses a button of the open popup: the native side sends OnClickButton(label) to the game.
	public static void Answer(string button)
	{
		Showing = null;
		SdkStandIn.Message(null, "OnClickButton", button);
	}
}
