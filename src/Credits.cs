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
	
	/// <summary>
	/// Writes the title and puts a copy of the person line under this credit for each name,
	/// each lineSpacing below the line before.
	/// </summary>
	public CreditData Data
	{
		set {
			data = value;
			title.Text = data.title;
			people = new exSpriteFont[data.people.Length];
			for(int i = 0; i < people.Length; i++)
			{
				people[i] = (exSpriteFont)Instantiate(person);
				people[i].transform.parent = transform;
				people[i].transform.localPosition = title.transform.localPosition + Vector3.down * lineSpacing * (i + 1);
				people[i].Text = data.people[i];
			}
			Lines = null;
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
			lines = value;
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
	
	private Vector3 startPosition;
	
	// Awake, not Start: a closed menu is inactive, so Start would only run after its first opening.
	void Awake () 
	{
		startPosition = transform.localPosition;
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
	void HandleMenuManagerInstanceMenuClosed (Menu menu)
	{
		if(transform.IsChildOf(menu.transform))
			StopCredits();
	}
	
	/// <summary>
	/// The lines are those of the Credit blocks under this object.
	/// </summary>
	private void InitCredits()
	{
		lines = new List<exSpriteFont>();
		foreach(Credit credit in GetComponentsInChildren<Credit>())
			lines.AddRange(credit.Lines);
    }

	void HandleMenuManagerInstanceMenuOpened (Menu menu)
	{
		if(transform.IsChildOf(menu.transform))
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
		transform.localPosition = startPosition;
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
	
	/// <summary>
	/// A line is opaque at the height of parent and clear from hidingDistance above or below it.
	/// </summary>
	private void UpdateCreditsColor()
	{
		if(lines == null)
			return;
		foreach(exSpriteFont line in lines)
			SetTextAlpha(line, 1 - Mathf.Clamp01(Mathf.Abs(line.transform.position.y - parent.position.y) / hidingDistance));
	}
	
	private void SetTextAlpha(exSpriteFont font, float alpha)
	{
		Color color = font.color;
		color.a = alpha;
		font.color = color;
	}
}
