// Stand-in for RevMob (ad network SDK): a session, fullscreen and banner ads. Answers go to every IRevMobListener on the
// active objects on the next frame (as the native side calls the game's listener); the outcome comes from
// SdkStandIn ("RevMob"): an available fullscreen is displayed and closes when the host closes it.
using System;
using System.Linq;
using UnityEngine;

public interface IRevMobListener
{
	void AdDidReceive(string revMobAdType);
	void AdDidFail(string revMobAdType);
	void AdDisplayed(string revMobAdType);
	void UserClickedInTheAd(string revMobAdType);
	void UserClosedTheAd(string revMobAdType);
	void InstallDidReceive(string message);
	void InstallDidFail(string message);
}

public class RevMob
{
	static RevMob session;

	public static RevMob start() { return session ?? (session = new RevMob()); }

	internal static void Tell(Action<IRevMobListener> answer)
	{
		SdkStandIn.Later(() =>
		{
			foreach (var l in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).OfType<IRevMobListener>()) answer(l);
		});
	}
}

public class RevMobFullscreen
{
	public void ShowAd()
	{
		if (!SdkStandIn.AdAvailable("RevMob")) { RevMob.Tell(l => l.AdDidFail("interstitial")); return; }
		RevMob.Tell(l => l.AdDisplayed("interstitial"));
		SdkStandIn.Opened("RevMob", "interstitial", () => RevMob.Tell(l => l.UserClosedTheAd("interstitial")));
	}
}

public class RevMobBanner
{
	public void ShowBanner()
	{
		bool shown = SdkStandIn.AdAvailable("RevMob");
		SdkStandIn.Banner("RevMob", shown);
		if (shown) RevMob.Tell(l => l.AdDisplayed("banner"));
		else RevMob.Tell(l => l.AdDidFail("banner"));
	}
}
