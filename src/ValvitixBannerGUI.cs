using UnityEngine;

public class ValvitixBannerGUI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, so any work here repeats.
	/// </summary>
	void OnGUI()
	{
	}

}
