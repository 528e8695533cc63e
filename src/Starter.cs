/*
 * Starts the plugin manager from the first Starter whose Start runs.
 */
using UnityEngine;

public class Starter: MonoBehaviour
{
	public static bool engine = false;
	public Starter ()
	{
	}

	void Start ()
	{
		// Later Starter instances see the shared static flag and skip startup.
		if (engine)
			return;
		engine = true;
		PluginManager.StartPluginManager();
	}

	void OnGUI ()
	{
	}
}
