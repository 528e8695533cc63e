using UnityEngine;

public class MessageStyle
{
    /// <summary>
    /// The colour argument is not stored.
    /// </summary>
    public static MessageStyle Default = new MessageStyle( Color.white, false, MessageIcon.None );
    /// <summary>
    /// Warning is null, so passing it to ApplyStyle would fail.
    /// </summary>
    public static MessageStyle Warning = null;
    public bool outline;
    public MessageIcon icon;

    public MessageStyle() { }

    public MessageStyle( Color color, bool outline, MessageIcon icon )
    {
        this.outline = outline;
        this.icon = icon;
    }
}
