using UnityEngine;
using System.Collections;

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
	Vector3 direction;
	Vector3 lastPosition;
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

	/// <summary>
	/// A new inactive bubble under the parent: a box collider on the layer, with an icon in front.
	/// </summary>
	public static BubbleAd Create(Transform parent, int layer)
	{
		GameObject go = new GameObject("Bubble");
		go.SetActive(false);
		go.layer = layer;
		go.transform.parent = parent;
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>();
		BubbleAd bubble = go.AddComponent<BubbleAd>();
		bubble.icon = new GameObject("Icon");
		bubble.icon.AddComponent<MeshRenderer>();
		bubble.icon.transform.parent = go.transform;
		bubble.icon.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		return bubble;
	}

	public string TagAd
	{
		get { return tagAd; }
	}

	public void Init(string tagAd, Texture2D tex)
	{
		this.tagAd = tagAd;
		icon.GetComponent<Renderer>().material.mainTexture = tex;
		speed = START_SPEED;
		move = true;
		wallCollisionCount = 0;
		SetScaleParams();
		ShowBubble();
	}
	
	/// <summary>
	/// Write-only: there is no getter, so the value cannot be read back through this property.
	/// </summary>
	public bool HaveWallCollision
	{
		set
		{
			wallCollide = value;
		}
	}
	
	public bool IsFollow
	{
		set
		{
			follow = value;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(move && !follow)
		{
			SaveLastPosition();
			Move();
		}
		MoveIcon();
	}
	
	public void SaveLastPosition()
	{
		lastPosition = transform.position;
	}
	
	/// <summary>
	/// Pushed against more than one wall in a frame: back to the last position.
	/// </summary>
	public void CheckStress()
	{
		if(wallCollisionCount > 1) transform.position = lastPosition;
		wallCollisionCount = 0;
	}

	public void Move()
	{
		transform.position += direction * speed;
		speed *= accelearate;
	}

	public void ContinueMoving()
	{
		move = true;
	}

	public void Follow(Vector3 position)
	{
		SaveLastPosition();
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	public void MoveIcon()
	{
		if(ICON_PHYSICS_ON) icon.transform.localPosition = -direction * Mathf.Min(speed, maxIconShift);
	}

	void EndOfAnim(int id)
	{
		if(id != scaleDownId) return;
		show = false;
		gameObject.SetActive(false);
		OnEndOfBubble(this);
	}

	public void ClickBubble()
	{
		move = false;
		HideBubble();
	}

	/// <summary>
	/// Bounces off the wall whose inward normal is direction, once the bubble has wall collisions.
	/// </summary>
	public void Bounce(Vector2 direction)
	{
		if(!wallCollide) return;
		if(direction.x != 0) this.direction.x = Mathf.Abs(this.direction.x) * direction.x;
		if(direction.y != 0) this.direction.y = Mathf.Abs(this.direction.y) * direction.y;
		wallCollisionCount++;
	}
	
	public void BubbleBounce(float speed, Vector3 direction)
	{
		this.speed = speed;
		this.direction = new Vector3(direction.x, direction.y, 0).normalized;
	}

	void SetScaleParams()
	{
		maxIconShift = (1f - icon.transform.localScale.x) / 2f;
	}

	public void ShowBubble()
	{
		show = true;
		scaleUpId = ++showStep;
		StartCoroutine(Animate(Animator.FadeIn(transform, 0f, animSpeed), scaleUpId));
	}
	
	public void HideBubble()
	{
		scaleDownId = ++showStep;
		StartCoroutine(Animate(Animator.FadeOut(transform, 0f, animSpeed), scaleDownId));
	}	

	IEnumerator Animate(IEnumerator animation, int id)
	{
		yield return StartCoroutine(animation);
		yield return new WaitForSeconds(animSpeed);
		EndOfAnim(id);
	}
}
