/// <summary>
/// Traffic timing shared by the controls.
/// </summary>
public class METrafficController
{
	/// <summary>
	/// Seconds after start or release before held controls start stepping.
	/// </summary>
	public static float DelayAccellTime;
}
