using UnityEngine;
using System.Collections.Generic;

//<summary>
//script responsible for drawing ad on playing field.
//</summary>

public class ValvitixBanner : MonoBehaviour
{
	//agument graphical files prefix
	// Full Screen Banners
	public const string FULLSCREEN_PREFIX = "FullScreen_";
	// Small sizes+ und Pop-Up
	public const string BANNER_PREFIX = "Banner_";
	//valvitix banner types
	private enum TYPE
	{
		FULLSCREEN,	//full screen banner
		BANNER,		//small banner
		POP_UP		//pop-up
	}

	/// <summary>
	/// InterestitialProvider used for measuring showtimes of each AD provider
	/// </summary>
	public enum InterestitialProvider
	{
		// In-House Ads
		AM,
		// Revmob
		RM,
		// Chartboost
		CB,
		// Playhaven
		PH,
		// iAd
		IA, 
		// Mopub
		MP,
		// Millennial Media
		MM,
		// Bond Peek
		BP,
		// Apple Location + Appstore
		AL,
		/// <summary>
		/// whatever has the value 9, one past AL at 8. Inserting a provider above it changes its
		/// value and the value of every member after the insertion point.
		/// </summary>
		whatever,
		AG,
		Leadbolt,
		Vungle,
		Revmob,
		AdMob,
		Chartboost
	}

	/// <summary>
	/// Networks that can serve the banner of a tag.
	/// </summary>
	public enum BannerNetwork
	{
		Admob,
		HouseAds
	}

	//tags of the ad places
	public const string Tag_Banner_CommonList = "Banner_CommonList";
	public const string Tag_Banner_Cycling = "Banner_Cycling";
	public const string Tag_Interstitial_GameLose = "Interstitial_GameLose";
	public const string Tag_Interstitial_GameWin = "Interstitial_GameWin";
	public const string Tag_Interstitial_MainMenu = "Interstitial_MainMenu";
	public const string Tag_Interstitial_SuccesInapp = "Interstitial_SuccesInapp";
	public const string Tag_Interstitial_CommonInteractive = "Interstitial_CommonInteractive";
	public const string Tag_Interstitial_Bubble = "Interstitial_Bubble";
	public const string Tag_MoreGames = "MoreGames";

	public static IEnumerable<string> BannerTags = new string[] { Tag_Banner_CommonList, Tag_Banner_Cycling };

	//position in the banner sequence
	public static int SequenceIndex;

	/// <summary>
	/// Networks of the banner with the tag; null when no banner has the tag.
	/// </summary>
	public static BannerValvitix GetBannerWithTag(string tag)
	{
		// Every banner tag is served by Admob, with house ads in reserve.
		foreach (string bannerTag in BannerTags)
		{
			if (bannerTag == tag)
			{
				BannerValvitix banner = new BannerValvitix();
				banner.network = BannerNetwork.Admob;
				banner.reserveNetwork = BannerNetwork.HouseAds;
				return banner;
			}
		}
		return null;
	}

	/// <summary>
	/// Listeners take no arguments, so they learn only that a fullscreen ad ended, not which
	/// provider showed it.
	/// </summary>
	public delegate void ValvitixBannerDelegate();
	public event ValvitixBannerDelegate EndOfFullscreenAdEvent;
	
	//if resolution for splash screen is 1024x768 then choose IPAD and xcale = 1.0f else
	//if resolution for splash screen is 480x320 then choose IPHONE and xcale = 1.0f
	private const float IPAD_WIDTH = 1024.0f;
	/// <summary>
	/// Landscape order: width 1024 exceeds height 768, just as 480 exceeds 320 in the iPhone pair.
	/// </summary>
	private const float IPAD_HEIGHT = 768.0f;
	
	private const float IPHONE_WIDTH = 480.0f;
	private const float IPHONE_HEIGHT = 320.0f;

	//maximum number of graphics
	public const int maxFullscreen = 9;
	public const int maxBanners = 5;
	
	//ads provider
	public InterestitialProvider interestitialProvider;
	
	public Camera ValvitixCamera;	//valvitix render camera
	public GameObject ValvitixFullScreenBanner;	//plate for fullscreen
	public GameObject ValvitixSmallBanner;			//plate for small banner
	public GameObject ValvitixSmallBannerTopLeftPoint; //top-left corner :)
	public GameObject ValvitixCloseButton;			//plate for close button
	public GameObject ValvitixScreen;				//plate for screen behind small things
	public GameObject TopLeftPoint;				//top-left point for positioning
	public GameObject Lights;					//"lights" for controling visibility of the root

	public RevMob revmob;						//revmob object

	//singleton instance
	static ValvitixBanner instance;
	
	//controll for button hit...used for detecting mouse clicks
	bool buttonHitted;
	
	//status of showing banners
	public bool ValvitixBannersOn;
	public string ValvitixPopUpTitle;
	public string ValvitixPopUpText;
		
	//resolution of application
	float actWidth;
	float actHeight;
	
	//counter for banners, shifting in banner textures
	int bannerCounter;
	//counter for fullscreens, shifting in banner textures
	int fullscreenCounter;

	/// <summary>
	/// Each string pairs with the int array and read position of the same prefix below, and the
	/// three sets must stay in step.
	/// </summary>
	public string moreScreenSeqString;
	public string backgroundSeqString;
	public string mainMenuSeqString;

	int[] moreScreenSeq;
	int[] backgroundSeq;
	int[] mainMenuSeq;

	int moreScreenSeqPos;
	int backgroundSeqPos;
	int mainMenuSeqPos;

	//device type
	public DeviceType actDeviceType;
	//defines diferent scales for graphics
	public enum DeviceType
	{
		/// <summary>
		/// Values run 0 to 3 in the order listed, so reordering entries changes any stored or
		/// compared number.
		/// </summary>
		IPAD2,
		IPAD3,
		IPHONE3GS,
		IPHONE4
	}
	//choose screen orientation in order to scale and position graphical elements properly.
	public bool landscapeOrientation;
	
	//define what types of bannners can be launchet from sender script
	public enum SEQ_TYPE
	{
		MORE_SCREEN,	//call when opening more games screen
		MAIN_MENU,		//call when play game finished
		BACKGROUND		//call when user hit the button from the last banner
	}
	
	public BubblesManager bubbleManager;

	//initialization
	void Awake()
	{
		//create instance
		instance = this;

		// The last ValvitixBanner to wake holds the static instance. Read positions restart at
		// zero on every Awake, so each sequence begins from its first entry.
		moreScreenSeqPos = 0;
		backgroundSeqPos = 0;
		mainMenuSeqPos = 0;
		
		//call new screen setting
		SetScreenSize();
	}

	void Update()
	{
		if(Input.touchCount == 0 && !Input.GetMouseButton(0)) buttonHitted = false;
		if(!buttonHitted && ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)))
			CreateRayCastOnButton();
	}

	//load graphics and set up it properly
	void LoadGraphics(TYPE actType, int number)
	{
		GameObject plate = actType == TYPE.FULLSCREEN ? ValvitixFullScreenBanner : ValvitixSmallBanner;
		plate.GetComponent<Renderer>().material.mainTexture = Resources.Load((actType == TYPE.FULLSCREEN ? FULLSCREEN_PREFIX : BANNER_PREFIX) + number) as Texture2D;
	}
	
	//set single fullscreen graphics
	//the plate covers the whole view of the valvitix camera
	void SetFullScreenBkg()
	{
		Vector3 centre = ValvitixCamera.transform.position;
		ValvitixFullScreenBanner.transform.position = new Vector3(centre.x, centre.y, ValvitixFullScreenBanner.transform.position.z);
		ValvitixFullScreenBanner.transform.localScale = new Vector3(2 * ValvitixCamera.orthographicSize * actWidth / actHeight, 2 * ValvitixCamera.orthographicSize, 1f);
	}
	void OnEndOfFullscreenAd()
	{
		// An event with no subscribers is null, and invoking it unchecked would throw.
		if(EndOfFullscreenAdEvent != null) EndOfFullscreenAdEvent();
	}
	//should be public because called from ValvitixBannerGUI
	public void ShowFullScreen()
	{
		LightsOn();
		LoadGraphics(TYPE.FULLSCREEN, fullscreenCounter++ % maxFullscreen);
		SetFullScreenBkg();
		SetBanners(true);
		if(PMCameraControler.instance != null) PMCameraControler.instance.DisableCameras();
	}
	
	//should be public because called from ValvitixBannerGUI
	public void ShowSmallBanner()
	{
		Vector3 corner = ValvitixSmallBannerTopLeftPoint.transform.position;
		Vector3 size = ValvitixSmallBanner.transform.localScale;
		ShowSmallBanner(new Vector3(corner.x + size.x / 2, corner.y - size.y / 2, corner.z), size);
	}

	/// <summary>
	/// Arguments run left, top, width, height, while ShowSmallBanner takes none. They are screen
	/// pixels counted from the top left.
	/// </summary>
	public void ShowSmallBannerWithSpecificPosition(float left, float top, float width, float height)
	{
		Vector3 topLeft = ValvitixCamera.ScreenToWorldPoint(new Vector3(left, Screen.height - top, 0f));
		Vector3 bottomRight = ValvitixCamera.ScreenToWorldPoint(new Vector3(left + width, Screen.height - top - height, 0f));
		ShowSmallBanner(new Vector3((topLeft.x + bottomRight.x) / 2, (topLeft.y + bottomRight.y) / 2, ValvitixSmallBanner.transform.position.z),
			new Vector3(bottomRight.x - topLeft.x, topLeft.y - bottomRight.y, 1f));
	}

	void ShowSmallBanner(Vector3 position, Vector3 size)
	{
		LightsOn();
		LoadGraphics(TYPE.BANNER, bannerCounter++ % maxBanners);
		ValvitixSmallBanner.transform.position = position;
		ValvitixSmallBanner.transform.localScale = size;
		ValvitixSmallBanner.active = true;
		ValvitixBannersOn = true;
	}

	public void HideSmallBanner()
	{
		ValvitixSmallBanner.active = false;
		ValvitixBannersOn = ValvitixFullScreenBanner.active;
		if(!ValvitixBannersOn) LightsOff();
	}

	public void ShowPopUp()
	{
		PluginManager.ShowPopup(ValvitixPopUpTitle, ValvitixPopUpText, "OK");
	}

	//restarts the three sequences from their strings
	public void Sequencer()
	{
		UpdateSequences();
		moreScreenSeqPos = 0;
		backgroundSeqPos = 0;
		mainMenuSeqPos = 0;
	}
	
	//screen in pixels, the long side as width in landscape orientation
	void SetScreenSize()
	{
		actWidth = landscapeOrientation ? Mathf.Max(Screen.width, Screen.height) : Mathf.Min(Screen.width, Screen.height);
		actHeight = landscapeOrientation ? Mathf.Min(Screen.width, Screen.height) : Mathf.Max(Screen.width, Screen.height);
		DiscoverDeviceType();
	}
	
	//fullscreen plate, close button and the screen behind them
	void SetBanners(bool status)
	{
		ValvitixFullScreenBanner.active = status;
		ValvitixCloseButton.active = status;
		ValvitixScreen.active = status;
		ValvitixBannersOn = status;
	}

	void CloseButtonClicked()
	{
		SetBanners(false);
		ValvitixSmallBanner.active = false;
		LightsOff();
		if(PMCameraControler.instance != null) PMCameraControler.instance.EnableCameras();
		OnEndOfFullscreenAd();
	}
	
	//hited banner
	void BannerClicked()
	{
		//ensure only one hit
		buttonHitted = true;
	}

	//public functions
	//set lights on to allow rendering orbits and banners
	public void LightsOn()
	{
		// Lights must be assigned in the inspector or this throws. GameObject.active switches only
		// this object, and children keep their own active flags.
		Lights.active = true;
	}
	
	//set lights off causes no rendering both orbits and banners
	public void LightsOff()
	{
		Lights.active = false;
	}

	//sequence strings are comma separated TYPE values, e.g. "0,1,1,2"
	public void UpdateSequences()
	{
		moreScreenSeq = System.Array.ConvertAll(moreScreenSeqString.Split(','), int.Parse);
		backgroundSeq = System.Array.ConvertAll(backgroundSeqString.Split(','), int.Parse);
		mainMenuSeq = System.Array.ConvertAll(mainMenuSeqString.Split(','), int.Parse);
	}

	/// <summary>
	/// This is the public entry point; the private overload also takes the read position and array
	/// for one sequence.
	/// </summary>
	public void SeqAction(SEQ_TYPE actType)
	{
		switch(actType)
		{
		case SEQ_TYPE.MORE_SCREEN:
			SeqAction(actType, moreScreenSeqPos, moreScreenSeq);
			moreScreenSeqPos = (moreScreenSeqPos + 1) % moreScreenSeq.Length;
			break;
		case SEQ_TYPE.MAIN_MENU:
			SeqAction(actType, mainMenuSeqPos, mainMenuSeq);
			mainMenuSeqPos = (mainMenuSeqPos + 1) % mainMenuSeq.Length;
			break;
		case SEQ_TYPE.BACKGROUND:
			SeqAction(actType, backgroundSeqPos, backgroundSeq);
			backgroundSeqPos = (backgroundSeqPos + 1) % backgroundSeq.Length;
			break;
		}
	}

	//a value that is no TYPE shows nothing
	void SeqAction(SEQ_TYPE actType, int actPos, int[] intSeq)
	{
		switch((TYPE)intSeq[actPos])
		{
		case TYPE.FULLSCREEN: ShowFullScreen(); break;
		case TYPE.BANNER: ShowSmallBanner(); break;
		case TYPE.POP_UP: ShowPopUp(); break;
		}
	}

	public void DiscoverDeviceType()
	{
		float longSide = Mathf.Max(actWidth, actHeight);
		if(longSide >= 2 * IPAD_WIDTH) actDeviceType = DeviceType.IPAD3;
		else if(longSide >= IPAD_WIDTH) actDeviceType = DeviceType.IPAD2;
		else if(longSide >= 2 * IPHONE_WIDTH) actDeviceType = DeviceType.IPHONE4;
		else actDeviceType = DeviceType.IPHONE3GS;
	}

	//a tap on the close button or on a banner ends the fullscreen ad
	public void CreateRayCastOnButton()
	{
		Vector3 position = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		RaycastHit hit;
		if(!Physics.Raycast(ValvitixCamera.ScreenPointToRay(position), out hit, float.PositiveInfinity, ValvitixCamera.cullingMask)) return;
		GameObject hitted = hit.collider.gameObject;
		if(hitted == ValvitixFullScreenBanner || hitted == ValvitixSmallBanner) BannerClicked();
		if(hitted == ValvitixCloseButton || buttonHitted) CloseButtonClicked();
	}
}
