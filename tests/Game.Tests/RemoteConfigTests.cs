/*
 * Tests that a remote config downloaded at a due resume reaches the editor platform's
 * RemoteParameters and PlayerPrefs and survives into a later start, and that a failed download
 * leaves the local values. Each test writes a local config, starts Starter, sends
 * OnApplicationFocus and steps before reading the "[PluginManager]" component.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The remote config downloaded from xmlUrl on a due resume, on the editor platform.
/// </summary>
public class RemoteConfigTests : EngineTest
{
	// Starts with a config due at once whose xmlUrl is the file:// URL of served, then resumes.
	EditorPluginManager StartAndResume(string served)
	{
		// A zero delay makes the download due at the first focus message.
		File.WriteAllText(Path.Combine(dataPath, "xml.config.valvitix.xml"),
			"<config><delay>00:00:00</delay><failCap>1</failCap><xmlUrl>" + new Uri(served).AbsoluteUri + "</xmlUrl></config>");
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step();
		EngineHost.SendMessageToAll("OnApplicationFocus", true);
		// Two more steps after the focus message are given for the download and apply.
		EngineHost.Step(2);
		return EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<EditorPluginManager>();
	}

	[Fact]
	public void ADueResumeAppliesTheDownloadedConfigAndTheNextStartReadsIt()
	{
		string served = Path.Combine(dataPath, "served.xml");
		File.WriteAllText(served, "<config><adSequence>chartboost.revmob</adSequence><failCap>4</failCap></config>");
		EditorPluginManager platform = StartAndResume(served);
		Assert.Equal(("chartboost.revmob", "4"), (platform.RemoteParameters["adSequence"], platform.RemoteParameters["failCap"]));
		Assert.Equal(("chartboost.revmob", "4"), (PlayerPrefs.GetString("adSequence"), PlayerPrefs.GetString("failCap")));

		EngineHost.SendMessageToAll("OnApplicationQuit");
		EngineHost.Reset();                                          // the next run, the server gone
		Starter.engine = false;
		// Reset clears engine state, so the constructor's settings are set again on the same
		// dataPath, letting this start find what the first run left.
		Application.persistentDataPath = dataPath;
		File.Delete(served);
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step();
		platform = EngineHost.AllObjects.First(g => g.name == "[PluginManager]").GetComponent<EditorPluginManager>();
		// The served file is gone, so these values can only come from what the first run saved.
		Assert.Equal(("chartboost.revmob", "4"), (platform.RemoteParameters["adSequence"], platform.RemoteParameters["failCap"]));
		EngineHost.SendMessageToAll("OnApplicationFocus", true);     // due again: the saved xmlUrl is tried
		EngineHost.Step(2);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void AFailedDownloadKeepsTheConfigAndSetsTheNextTry()
	{
		EditorPluginManager platform = StartAndResume(Path.Combine(dataPath, "missing.xml"));
		// The local config's failCap of 1 is kept after the failed download.
		Assert.Equal("1", platform.RemoteParameters["failCap"]);
		// The window expects the next try to be scheduled about ten minutes ahead rather than
		// immediately.
		Assert.InRange(DateTime.Parse(platform.RemoteParameters["lastUpdate"]), DateTime.Now.AddMinutes(8), DateTime.Now.AddMinutes(11));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}
}
