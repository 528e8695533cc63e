// Stand-in for the Propeller SDK (iOS and Android tournament challenges): challenge counts set by the host or a test, answered on the next
// frame; its views stay open until the host closes them (SdkStandIn.CloseAd("Propeller")).
using System;

public static class PropellerSDK
{
	// Host/test: whether the device supports Propeller, and the challenge counts it reports.
	public static bool Supported = true;
	public static int PendingChallenges, ReturnedChallenges, IssuedChallenges;

	// Pending, returned and issued challenge counts.
	public static event Action<int, int, int> ChallengeCountsReceived;
	public static event Action EndGUI;

	public static void GetChallengeCounts()
	{
		int p = PendingChallenges, r = ReturnedChallenges, i = IssuedChallenges;
		SdkStandIn.Later(() => SdkStandIn.Live(ChallengeCountsReceived)?.Invoke(p, r, i));
	}

	public static bool Launch()
	{
		if (!Supported) return false;
		SdkStandIn.Opened("Propeller", "challenges", () => SdkStandIn.Later(() => SdkStandIn.Live(EndGUI)?.Invoke()));
		return true;
	}

	// After a match: the view opens on the match's score.
	public static bool Launch(int matchScore)
	{
		if (!Supported) return false;
		SdkStandIn.Opened("Propeller", "match " + matchScore, () => SdkStandIn.Later(() => SdkStandIn.Live(EndGUI)?.Invoke()));
		return true;
	}
}
