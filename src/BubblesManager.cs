using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubblesManager : MonoBehaviour
{
	const int spawnAfterTicket = 30;

	public event AdAction WasFinishedEvent;

	public List<BubbleAd> bubbles;
	public Camera bubbleCamera;
	bool bubbleHitted;
	BubbleAd bubbleHit;
	int maxBubbles;
	BubbleCorner spawnPoint;

	bool[,] collisionArray;
	bool bubblesActive;

	int spawnTicket;

	//bubble layer
	public int bubbleLayer;
	//time of touching screen for detect ads
	public float touchStartTime = 0.5f;
	float shift;

	public float touchClickStartTime;
	
	//Ad providers
	public ICustomAdsProvider revmob;
	public ICustomAdsProvider chartboost;
	
	//tags sequence
	Queue<string> tags;

	//paths of the icons shown in bubbles
	public List<string> iconsPaths = new List<string>();
	//icons used when too few were loaded
	public static string[] defsIcons = new string[] { "BubbleIcons/default_0", "BubbleIcons/default_1", "BubbleIcons/default_2" };
	
	//wait for spawn
	bool waitForSpawn;

	void OnWasFinished()
	{
		// Skipped when no one subscribed, since invoking a null event throws.
		if(WasFinishedEvent != null)
		{
			WasFinishedEvent();
		}
	}
	
	/// <summary>
	/// Write-only, like the BubbleAd setters, so the spawn corner cannot be read back through it.
	/// </summary>
	public BubbleCorner SpawPoint
	{
		set
		{
			spawnPoint = value;
		}
	}

	bool detectAcceleration;
	Vector3 lowPassValue;
	void CalculateDeltaAcceleration()
	{
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
		force = (Input.acceleration - lowPassValue).magnitude;
		detectAcceleration = force > 1f;
		if(detectAcceleration) ShakeBubbles();
	}

	public void InitParameters(Queue<string> tagsSequence)
	{
		InitParameters(3, tagsSequence);
	}

	/// <summary>
	/// This overload also takes the bubble count; the one above takes only the tags.
	/// </summary>
	public void InitParameters(int bubblesCount, Queue<string> tagsSequence)
	{
		maxBubbles = bubblesCount;
		tags = tagsSequence;
		collisionArray = new bool[bubblesCount, bubblesCount];
	}

	/// <summary>
	/// Takes the custom ad providers of the scene and spawns the first bubble.
	/// </summary>
	public void StartBubbles()
	{
		revmob = (ICustomAdsProvider)(FindObjectOfType(typeof(IOSRevmobProvider)) ?? FindObjectOfType(typeof(AndroidRevmobProvider)));
		chartboost = (ICustomAdsProvider)FindObjectOfType(typeof(IOSChartBoostProvider));
		foreach(BubbleAd bubble in bubbles) bubble.gameObject.SetActive(false);
		bubblesActive = true;
		spawnTicket = 0;
		waitForSpawn = false;
		SpawnNewBubble(tags.Dequeue());
	}
	
	public void EndBubbles()
	{
		foreach(BubbleAd bubble in bubbles) bubble.gameObject.SetActive(false);
		bubblesActive = false;
		OnWasFinished();
	}
	
	void EndOfBubble(BubbleAd bubble)
	{
		ResetParams(bubble);
		spawnTicket = 0;
		if(tags.Count == 0 && ActiveBubbles() == 0) EndBubbles();
	}

	void SpawnNewBubble(string tag)
	{
		SpawnNewBubble(tag, Provider().HavePreparedCustomAd(tag));
	}

	/// <summary>
	/// Shows a free bubble (a new one while fewer than maxBubbles exist) with the next icon; an ad
	/// not cached yet is prepared for the tap.
	/// </summary>
	void SpawnNewBubble(string tag, bool adCached)
	{
		if(!adCached) Provider().PrepareCustomAd(tag);
		BubbleAd bubble = bubbles.Find(b => !b.gameObject.activeSelf);
		if(bubble == null)
		{
			bubble = BubbleAd.Create(transform, bubbleLayer);
			bubble.EndOfbubbleEvent += EndOfBubble;
			bubbles.Add(bubble);
		}
		ResetParams(bubble);
		bubble.gameObject.SetActive(true);
		bubble.Init(tag, LoadIcon(iconsPaths[iconsCounter++ % iconsPaths.Count]));
		bubble.BubbleBounce(BubbleAd.START_SPEED, bubbleCamera.transform.position - bubble.transform.position);
	}

	int iconsCounter;

	/// <summary>
	/// An icon from Resources, or else from the file at path.
	/// </summary>
	static Texture2D LoadIcon(string path)
	{
		Texture2D icon = Resources.Load(path) as Texture2D;
		if(icon == null)
		{
			icon = new Texture2D(2, 2);
			icon.LoadImage(System.IO.File.ReadAllBytes(path));
		}
		return icon;
	}

	int ActiveBubbles()
	{
		return bubbles.FindAll(b => b.gameObject.activeSelf).Count;
	}

	ICustomAdsProvider Provider()
	{
		return chartboost ?? revmob;
	}

	/// <summary>
	/// Back to the spawn corner, without wall collisions until it has come inside the screen.
	/// </summary>
	void ResetParams(BubbleAd bubble)
	{
		Vector3 corner = bubbleCamera.ViewportToWorldPoint(new Vector3(
			spawnPoint == BubbleCorner.left_top || spawnPoint == BubbleCorner.left_bottom ? 0f : 1f,
			spawnPoint == BubbleCorner.left_top || spawnPoint == BubbleCorner.right_top ? 1f : 0f, 0f));
		bubble.transform.position = new Vector3(corner.x, corner.y, transform.position.z);
		bubble.HaveWallCollision = false;
		bubble.IsFollow = false;
	}

	void TrySpawnNewBubble()
	{
		if(++spawnTicket < spawnAfterTicket) return;
		spawnTicket = 0;
		SpawnNewBubbleIfCached();
	}

	/// <summary>
	/// The next tag gets a bubble once its ad is cached; until then it is prepared once.
	/// </summary>
	void SpawnNewBubbleIfCached()
	{
		if(tags.Count == 0 || ActiveBubbles() >= maxBubbles) return;
		if(Provider().HavePreparedCustomAd(tags.Peek()))
		{
			waitForSpawn = false;
			SpawnNewBubble(tags.Dequeue(), true);
		}
		else if(!waitForSpawn)
		{
			waitForSpawn = true;
			Provider().PrepareCustomAd(tags.Peek());
		}
	}

	//for LowPass Filter
	private static float LowPassKernelWidthInSeconds = 1.0f;
	private static float AccelerometerUpdateInterval = 1.0f / 60.0f;    
	private static float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;

	float force;

	void Awake()
	{
		bubbles = new List<BubbleAd>();
		tags = new Queue<string>();
		//half the size of a bubble
		shift = 0.5f;
	}

	void ShakeBubbles()
	{
		foreach(BubbleAd bubble in bubbles)
		{
			if(bubble.gameObject.activeSelf) bubble.BubbleBounce(BubbleAd.START_SPEED * force, Input.acceleration);
		}
	}

	void Update()
	{
		if(!bubblesActive) return;
		GetInput();
		CalculateDeltaAcceleration();
		ResolveAllColision();
		TrySpawnNewBubble();
	}
	
	/// <summary>
	/// Bubbles that touch push each other apart once, until they have parted.
	/// </summary>
	void CheckBubbleCollision(BubbleAd bubble, int bubbleNumber)
	{
		for(int i = bubbleNumber + 1; i < bubbles.Count; i++)
		{
			BubbleAd other = bubbles[i];
			Vector3 apart = bubble.transform.position - other.transform.position;
			bool touch = other.gameObject.activeSelf && apart.magnitude < 2 * shift;
			if(touch && !collisionArray[bubbleNumber, i])
			{
				bubble.BubbleBounce(BubbleAd.START_SPEED, apart);
				other.BubbleBounce(BubbleAd.START_SPEED, -apart);
			}
			collisionArray[bubbleNumber, i] = touch;
		}
	}
	
	/// <summary>
	/// Walls are the edges of the bubble camera's view.
	/// </summary>
	void WallCollision(BubbleAd bubble)
	{
		Vector3 p = bubble.transform.position - bubbleCamera.transform.position;
		float w = bubbleCamera.orthographicSize * bubbleCamera.aspect - shift;
		float h = bubbleCamera.orthographicSize - shift;
		if(Mathf.Abs(p.x) <= w && Mathf.Abs(p.y) <= h)
		{
			bubble.HaveWallCollision = true;
			return;
		}
		bubble.Bounce(new Vector2(p.x > w ? -1 : p.x < -w ? 1 : 0, p.y > h ? -1 : p.y < -h ? 1 : 0));
	}
	
	void ResolveAllColision()
	{
		for(int i = 0; i < bubbles.Count; i++)
		{
			if(!bubbles[i].gameObject.activeSelf) continue;
			CheckBubbleCollision(bubbles[i], i);
			WallCollision(bubbles[i]);
			bubbles[i].CheckStress();
		}
	}
	
	//get input key
	//a touch shorter than touchStartTime taps the bubble, a longer one drags it
	void GetInput()
	{
		if(Input.touchCount == 0) return;
		Touch touch = Input.GetTouch(0);
		if(touch.phase == TouchPhase.Began)
		{
			touchClickStartTime = Time.time;
			CreateRayCastOnBubbles();
		}
		if(!bubbleHitted) return;
		if(touch.phase == TouchPhase.Ended)
		{
			bubbleHitted = false;
			bubbleHit.IsFollow = false;
			if(Time.time - touchClickStartTime <= touchStartTime)
			{
				bubbleHit.ClickBubble();
				showAdIfCached(bubbleHit.TagAd);
			}
			else bubbleHit.ContinueMoving();
		}
		else if(Time.time - touchClickStartTime > touchStartTime)
		{
			bubbleHit.IsFollow = true;
			bubbleHit.Follow(bubbleCamera.ScreenToWorldPoint(touch.position));
		}
	}
	
	//create raycast from camera to check which banner is hitted
	void CreateRayCastOnBubbles()
	{
		RaycastHit hit;
		bubbleHitted = Physics.Raycast(bubbleCamera.ScreenPointToRay(Input.GetTouch(0).position), out hit, float.PositiveInfinity, 1 << bubbleLayer);
		if(bubbleHitted) bubbleHit = hit.collider.GetComponent<BubbleAd>();
	}
	
	void tryShowAd(string tag)
	{
		Provider().ShowCustomAd(tag);
	}
	void showAdIfCached(string tag)
	{
		if(Provider().HavePreparedCustomAd(tag)) tryShowAd(tag);
		else Provider().PrepareCustomAd(tag);
	}
}
