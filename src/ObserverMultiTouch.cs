/// <summary>
/// Several ObserverTouch fingers at once, for MultiTouchDelegate.
/// </summary>
public class ObserverMultiTouch
{
}
