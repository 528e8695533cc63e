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
	}

	public static void HideStarter()
	{
	}

	void Start()
	{
	}

	void WaitForPluginManager()
	{
	}
	
	//called when icon image has beend loaded
	void SpawnNewBubble(Texture2D tex)
	{
	}
	
	void Update()
	{
	}
	
	//spawn touch area for hidden bubble
	void SpawnTouchArea()
	{

	}
	
	void KillStarter()
	{
	}
}
