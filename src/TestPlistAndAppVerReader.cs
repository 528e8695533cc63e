/*
 * Shows on screen what each PlistAndAppVerReader query returns. Start gathers the answers once,
 * and OnGUI draws them as one 25-pixel line each.
 */
using UnityEngine;

public class TestPlistAndAppVerReader : MonoBehaviour 
{
	string[] lines;

	void OnGUI()
	{
		for (int i = 0; i < lines.Length; i++)
			GUI.Label(new Rect(10, 10 + 25 * i, Screen.width - 20, 25), lines[i]);
	}
	// Use this for initialization
	void Start ()
	{
		// Off a device these show the fake plist values and the no-device defaults.
		lines = new string[] {
			"app version: " + PlistAndAppVerReader.GetAppVersion(),
			"bundle identifier: " + PlistAndAppVerReader.GetBundleIdentifier(),
			"plist: " + PlistAndAppVerReader.GetPlist("Info.plist"),
			"can show appstore in window: " + PlistAndAppVerReader.CanShowAppstoreInWindow(),
			"OS version: " + PlistAndAppVerReader.GetOSVersion(),
			"appstore language: " + PlistAndAppVerReader.GetAppstoreLang(),
			"has app: " + PlistAndAppVerReader.HasApp("com.example.other") };
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
