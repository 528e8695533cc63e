/*
 * Draws four debug buttons that make the first ValvitixBanner found at Start show a fullscreen ad,
 * show or hide the small banner, or show the popup.
 */
using UnityEngine;

public class ValvitixBannerGUI : MonoBehaviour
{
	ValvitixBanner banner;

	// Use this for initialization
	void Start ()
	{
		banner = (ValvitixBanner)FindObjectOfType(typeof(ValvitixBanner));
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(10, 10, 150, 40), "FullScreen")) banner.ShowFullScreen();
		if(GUI.Button(new Rect(10, 60, 150, 40), "SmallBanner")) banner.ShowSmallBanner();
		if(GUI.Button(new Rect(10, 110, 150, 40), "HideBanner")) banner.HideSmallBanner();
		if(GUI.Button(new Rect(10, 160, 150, 40), "PopUp")) banner.ShowPopUp();
	}

}
