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

	// A fullscreen, banner or ad link starts loading when created and answers AdDidReceive / AdDidFail with its type.
	public RevMobFullscreen CreateFullscreen() { Load("interstitial"); return new RevMobFullscreen(); }
	public RevMobBanner CreateBanner() { Load("banner"); return new RevMobBanner(); }
	public RevMobLink CreateAdLink() { return new RevMobLink { IsLoaded = Load("link") }; }

	public void ShowPopup() { Show("popup"); }
	public void OpenMoreGames() { Show("moreGames"); }

	internal static bool Load(string type)
	{
		bool available = SdkStandIn.AdAvailable("RevMob");
		if (available) Tell(l => l.AdDidReceive(type)); else Tell(l => l.AdDidFail(type));
		return available;
	}

	internal static void Show(string type)
	{
		if (!SdkStandIn.AdAvailable("RevMob")) { Tell(l => l.AdDidFail(type)); return; }
		Tell(l => l.AdDisplayed(type));
		SdkStandIn.Opened("RevMob", type, () => Tell(l => l.UserClosedTheAd(type)));
	}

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
	public void ShowAd() { RevMob.Show("interstitial"); }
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

	public void Hide() { SdkStandIn.Banner("RevMob", false); }
}

// An ad link: opening it leaves the app for the advertised page.
public class RevMobLink
{
	public bool IsLoaded;

	public void Open()
	{
		IsLoaded = false;
		RevMob.Tell(l => l.AdDisplayed("link"));
		RevMob.Tell(l => l.UserClickedInTheAd("link"));
	}
}
