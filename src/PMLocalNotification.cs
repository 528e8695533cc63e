/// <summary>
/// Pairs a notification message with a number of hours.
/// </summary>
public struct PMLocalNotification
{
	public string message;
	public float hours;

	public PMLocalNotification(string message, float hours)
	{
		this.message = message;
		this.hours = hours;
	}
}
