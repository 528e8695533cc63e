using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One credits block: a heading and its names.
/// </summary>
public class CreditData
{
	public string title;
	public string[] people;
	
	public CreditData(string title, string[] people)
    {
		this.title = title;
		this.people = people;
    }
}

public class Credit : MonoBehaviour
{
	public exSpriteFont title;
	public exSpriteFont person;
	
	public float lineSpacing;
	
	private exSpriteFont[] people;
	
	private CreditData data;
	
	public CreditData Data
	{
		set {
		}
	}
	
	private List<exSpriteFont> lines;
	public List<exSpriteFont> Lines
	{
		get
		{
			// The line list is built once, with the title first, then each person.
			if(lines == null)
			{
				lines = new List<exSpriteFont>();
				lines.Add(title);
				
				foreach(exSpriteFont font in people)
				{
					lines.Add(font);
				}
			}
			
			return lines;
		}
		private set
		{
		}
	}
}

public class Credits : MonoBehaviour {
	
	private List<exSpriteFont> lines;
	public Transform parent;
	
	public float hidingDistance = 1;
	
	public float creditsSpeed;
	
	private Bounds bounds;
	
	private bool isPlaying;
	
	// Use this for initialization
	void Start () 
	{
		MenuManager.Instance.MenuClosed += HandleMenuManagerInstanceMenuClosed;
		MenuManager.Instance.MenuOpened += HandleMenuManagerInstanceMenuOpened;
	}
	
	void OnDestroy()
	{
		MenuManager.Instance.MenuClosed -= HandleMenuManagerInstanceMenuClosed;
		MenuManager.Instance.MenuOpened -= HandleMenuManagerInstanceMenuOpened;
	}

	/// <summary>
	/// Credits stop only when a menu that holds them closes.
	/// </summary>
	void HandleMenuManagerInstanceMenuClosed (Menu obj)
	{
		if(transform.IsChildOf(obj.transform))
			StopCredits();
	}
	
	private void InitCredits()
	{
    }

	void HandleMenuManagerInstanceMenuOpened (Menu obj)
	{
		if(transform.IsChildOf(obj.transform))
			StartCredits();
	}
	
	void StartCredits()
	{
		// Starting twice would schedule the scroll twice.
		if(isPlaying)
			return;
		
		isPlaying = true;
		
		if(lines == null)
			InitCredits();
		
		// Moves every 0.04 seconds, independent of frame rate.
		InvokeRepeating("MoveCredits", 0.04f, 0.04f);
	}
	
	void ResetPosition()
	{
		transform.position = Vector3.zero;
	}
	
	private void StopCredits()
	{
		if(isPlaying == false)
			return;
		
		isPlaying = false;
		
		// Puts the credits back at the start so the next opening scrolls from the top.
		ResetPosition();
		
		CancelInvoke("MoveCredits");
	}
	
	void Update()
	{
		UpdateCreditsColor();
	}
	
	public void OnDrawGizmos()
	{
	}
	
	private void MoveCredits()
	{
		// The step matches the 0.04 second interval, so creditsSpeed is in units per second.
		transform.Translate(Vector3.up * 0.04f * creditsSpeed);
	}
	
	private void UpdateCreditsColor()
	{
	}
	
	private void SetTextAlpha(exSpriteFont font, float alpha)
	{
	}
}
