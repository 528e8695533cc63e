using UnityEngine;

public class BubbleAd : MonoBehaviour
{
	/// <summary>
	/// Handlers receive the bubble passed to OnEndOfBubble, so one handler can serve many bubbles.
	/// </summary>
	public event BubbleAction EndOfbubbleEvent;
	
	//if set to true, the icon behavior will have some physics
	public static bool ICON_PHYSICS_ON = false;
	
	const float animSpeed = 1.0f; //animation speed

	float maxIconShift;

	//icon bubble
	public GameObject icon;

	//control icons behavior
	int wallCollisionCount;
	
	//save movement direction	
	public const float START_SPEED = 0.2f;
	const float accelearate = 0.99f;
	float speed;
	public bool bounce;
	bool move;
	string tagAd;
	
	//ids for animations
	int scaleUpId;
	int scaleDownId;
	
	//show/hide
	bool show;
	int showStep;

	bool wallCollide;
	bool follow;

	void OnEndOfBubble(BubbleAd bubble)
	{
		// An event with no subscribers is null, so it is checked before invoking.
		if(EndOfbubbleEvent != null) EndOfbubbleEvent(bubble);
	}

	public void Init(string tagAd, Texture2D tex)
	{
	}
	
	/// <summary>
	/// Write-only: there is no getter, so the value cannot be read back through this property.
	/// </summary>
	public bool HaveWallCollision
	{
		set
		{
		}
	}
	
	public bool IsFollow
	{
		set
		{
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void SaveLastPosition()
	{
	}
	
	public void CheckStress()
	{
	}

	public void Move()
	{
	}

	public void ContinueMoving()
	{
	}

	public void Follow(Vector3 follow)
	{

	}

	public void MoveIcon()
	{
	}

	void EndOfAnim(int id)
	{
	}

	public void ClickBubble()
	{

	}

	public void Bounce(Vector2 direction)
	{

	}
	
	public void BubbleBounce(float speed, Vector3 direction)
	{
	}

	void SetScaleParams()
	{

	}

	public void ShowBubble()
	{
	}
	
	public void HideBubble()
	{
	}	
}
