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
	public float touchStartTime;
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
		}
	}

	bool detectAcceleration;
	void CalculateDeltaAcceleration()
	{
	}

	public void InitParameters(Queue<string> tagsSequence)
	{
	}

	/// <summary>
	/// This overload also takes the bubble count; the one above takes only the tags.
	/// </summary>
	public void InitParameters(int bubblesCount, Queue<string> tagsSequence)
	{
	}

	public void StartBubbles()
	{
	}
	
	public void EndBubbles()
	{

	}
	
	void EndOfBubble(BubbleAd bubble)
	{

	}

	void SpawnNewBubble(string tag)
	{
	}

	void SpawnNewBubble(string tag, bool adCached)
	{

	}

	void ResetParams(BubbleAd bubble)
	{
	}

	void TrySpawnNewBubble()
	{
	}

	void SpawnNewBubbleIfCached()
	{
	}

	//for LowPass Filter
	private static float LowPassKernelWidthInSeconds = 0;
	private static float AccelerometerUpdateInterval = 1.0f / 60.0f;    
	private static float LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;

	float force;

	void Awake()
	{
	}

	void ShakeBubbles()
	{

	}

	void Update()
	{
	}
	
	void CheckBubbleCollision(BubbleAd bubble, int bubbleNumber)
	{
	}
	
	void WallCollision(BubbleAd bubble)
	{
	}
	
	void ResolveAllColision()
	{
	}
	
	//get input key
	void GetInput()
	{
	}
	
	//create raycast from camera to check which banner is hitted
	void CreateRayCastOnBubbles()
	{
	}
	
	void tryShowAd(string tag)
	{

	}
	void showAdIfCached(string tag)
	{
	}
}
