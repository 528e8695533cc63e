// Stand-in for Burstly (ad mediation SDK, class Plugin): answers through the BurstlyCallback(string) message on the next frame, as its native side does.
using UnityEngine;

public static class Plugin
{
	public static void BurstlyInit(string appId)
	{
		SdkStandIn.Message(null, "BurstlyCallback", "BURSTLYPROVIDER_INIT_SUCCESS");
	}
}
