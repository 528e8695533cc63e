/// <summary>
/// Fixed English strings shown to players: a notification message, five hints and an end-zone
/// warning.
/// </summary>
public static class MiscTexts
{
    public static readonly string localNotificationAwayMessage = "Come back! We missed you a lot...";
    /// <summary>
    /// Size is fixed at 5; the fourth hint repeats the second.
    /// </summary>
    public static readonly string[] hints = new string[5] {
        "Use accelerometer for steering or check settings and enable dpad",
        "Turn off some options in settings if you are experiencing lag",
        "If you have any problems pass this level and then try again",
        "Turn off some options in settings if you are experiencing lag",
        "You can spin the camera in the not in a race mode by swinging or keyboard camera mode"
    };
	
    public static readonly string levelEndZoneWarning = "Havent reached";
}
