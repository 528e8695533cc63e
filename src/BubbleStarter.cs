using UnityEngine;

public class BubbleStarter : MonoBehaviour
{
	/// <summary>
	/// Starts null, so the static methods below have nothing to act on before an instance exists.
	/// </summary>
	static BubbleStarter instance = null;	//singleton instance

	public BubbleCorner spawnPoint;			//corner to spawn bubbles
	Rect guiRect;							//guiRect for making touchscreen active
	bool active;							//status for activeness of the starter
	Camera bubbleCamera;					//bubbles camera
	GUISkin skin;							//style for icon interface
	
	bool isShowed;							//is launched?
	
	RaycastHit hitField;					//hit for ray collision
	Ray myray;								//ray for detecting ray
	BubbleAd bubbleHit;						//hit bubble
	
	//for showing and hiding in one step (only used for ads purposes)
	public static void ShowStarter()
	{
		if(instance == null) return;
		instance.active = true;
		instance.gameObject.SetActive(true);
	}

	public static void HideStarter()
	{
		if(instance == null) return;
		instance.active = false;
		instance.gameObject.SetActive(false);
	}

	void Start()
	{
		instance = this;
		bubbleCamera = Camera.main;
		active = true;
		SpawnTouchArea();
		WaitForPluginManager();
	}

	void WaitForPluginManager()
	{
		if(PluginManager.sharedManager == null)
		{
			Invoke("WaitForPluginManager", 0.5f);
			return;
		}
		SpawnNewBubble(Resources.Load(BubblesManager.defsIcons[0]) as Texture2D);
	}
	
	//called when icon image has beend loaded
	void SpawnNewBubble(Texture2D tex)
	{
		BubbleAd bubble = BubbleAd.Create(transform, gameObject.layer);
		Vector3 position = bubbleCamera.ScreenToWorldPoint(guiRect.center);
		bubble.transform.position = new Vector3(position.x, position.y, transform.position.z);
		bubble.gameObject.SetActive(true);
		bubble.Init(ValvitixBanner.Tag_Interstitial_Bubble, tex);
		//the starter bubble stays in its corner
		bubble.BubbleBounce(0f, Vector3.zero);
		isShowed = true;
	}
	
	//a tap on the starter bubble starts the interactive ad
	void Update()
	{
		if(!active || !isShowed || Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began) return;
		Vector2 position = Input.GetTouch(0).position;
		if(!guiRect.Contains(position)) return;
		myray = bubbleCamera.ScreenPointToRay(position);
		if(!Physics.Raycast(myray, out hitField)) return;
		bubbleHit = hitField.collider.GetComponent<BubbleAd>();
		if(bubbleHit == null) return;
		bubbleHit.ClickBubble();
		PluginManager.ShowInteractiveAd();
		KillStarter();
	}
	
	//spawn touch area for hidden bubble
	void SpawnTouchArea()
	{
		float size = Screen.height / 5f;
		guiRect = new Rect(
			spawnPoint == BubbleCorner.left_top || spawnPoint == BubbleCorner.left_bottom ? 0f : Screen.width - size,
			spawnPoint == BubbleCorner.left_bottom || spawnPoint == BubbleCorner.right_bottom ? 0f : Screen.height - size,
			size, size);
	}
	
	void KillStarter()
	{
		active = false;
		instance = null;
		Destroy(gameObject);
	}
}
