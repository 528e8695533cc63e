/*
 * Checks that adding a Starter and stepping three frames on each listed platform leaves an object
 * named [PluginManager] that carries both the base PluginManager and the manager type given for
 * that platform.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor, typeof(EditorPluginManager))]
	[InlineData(RuntimePlatform.IPhonePlayer, typeof(IOSPluginManager))]
	[InlineData(RuntimePlatform.Android, typeof(AndroidPluginManager))]
	[InlineData(RuntimePlatform.WP8Player, typeof(WPPluginManager))]
	public void StarterCreatesPluginManagerForPlatform(RuntimePlatform platform, Type manager)
	{
		Application.platform = platform;
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(3);

		GameObject pm = EngineHost.AllObjects.FirstOrDefault(g => g.name == "[PluginManager]");
		Assert.NotNull(pm);
		Assert.NotNull(pm.GetComponent<PluginManager>());
		Assert.NotNull(pm.GetComponent(manager));
	}
}
