/*
 * Describes how a message looks: whether it is outlined and which icon it shows. Default has no
 * outline and no icon; Warning is outlined with the warning icon.
 */
using UnityEngine;

public class MessageStyle
{
    public static MessageStyle Default = new MessageStyle( Color.white, false, MessageIcon.None );
    public static MessageStyle Warning = new MessageStyle( new Color( 1, 0, 0, 1 ), true, MessageIcon.Warning );
    public bool outline;
    public MessageIcon icon;

    public MessageStyle() { }

    public MessageStyle( Color color, bool outline, MessageIcon icon )
    {
        this.outline = outline;
        this.icon = icon;
    }
}
