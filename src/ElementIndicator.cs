using UnityEngine;
using System.Collections.Generic;

public class ElementIndicator : MonoBehaviour {
	
	public SlideList slideList;
	
	public Button buttonNext;
	public Button buttonPrevius;
	
	private float separation;
	private float buttonsSeparation = 0.05f;
	
	private float indicatorSize;
	
	/// <summary>
	/// One dot, copied once per element; the focused element's dot is shown full size, the
	/// others at half size.
	/// </summary>
	public GameObject indicator;
	private List<GameObject> indicators = new List<GameObject>();
	
	/// <summary>
	/// Both handlers are empty, so next and previous focus have no effect here.
	/// </summary>
	void Awake()
	{
		slideList.GotoNextFocus += HandleButtonNextButtonPressed;
		slideList.GotoPreviousFocus += HandleButtonPreviusButtonPressed;
		slideList.FocusChange += HandleSlideListFocusChange;
		slideList.ElementAdded += HandleSlideListElementAdded;
		slideList.ListCleared += HandleSlideListListCleared;
		
		buttonNext.PressedEvent += HandleButtonPressed;
		buttonPrevius.PressedEvent += HandleButtonPressed;
	}

	void HandleButtonPreviusButtonPressed (Button obj)
	{
	}
	
	void HandleButtonNextButtonPressed (Button obj)
	{
	}
	
	void HandleSlideListFocusChange (int index)
	{
		for(int i = 0; i < indicators.Count; i++)
			indicators[i].transform.localScale = Vector3.one * (i == index ? indicatorSize : indicatorSize / 2);
		
		// No previous from the first element, no next from the last.
		buttonPrevius.gameObject.SetActive(index > 0);
		buttonNext.gameObject.SetActive(index < slideList.ListSize - 1);
	}

	void HandleSlideListElementAdded (ListElement obj)
	{
		SetIndicatorVisibility(true);
	}
	
	void SetIndicatorVisibility(bool state)
	{
		if(state)
		{
			CreateIndicator();
			PlaceIndicators();
		}
		
		foreach(GameObject dot in indicators)
			dot.SetActive(state);
		buttonNext.gameObject.SetActive(state);
		buttonPrevius.gameObject.SetActive(state);
		
		if(state)
			HandleSlideListFocusChange(slideList.FocusedElementIndex);
	}
	
	void HandleSlideListListCleared ()
	{
		SetIndicatorVisibility(false);
	}
	
	void CreateIndicator()
	{
		foreach(GameObject dot in indicators)
			Destroy(dot);
		indicators.Clear();
		
		// A dot's own size, and as much again between dots.
		indicatorSize = indicator.transform.localScale.x;
		separation = indicatorSize * 2;
		
		for(int i = 0; i < slideList.ListSize; i++)
		{
			GameObject dot = (GameObject)Instantiate(indicator);
			dot.transform.parent = transform;
			indicators.Add(dot);
		}
	}
	
	/// <summary>
	/// The row of dots is centred on this object.
	/// </summary>
	void PlaceIndicators()
	{
		for(int i = 0; i < indicators.Count; i++)
			indicators[i].transform.position = transform.position + Vector3.right * (i - (indicators.Count - 1) / 2f) * separation;
		
		PlaceButtons(transform.position);
	}
	
	/// <summary>
	/// The previous button gets direction -1 and the next button ListSize minus 1.
	/// </summary>
	void PlaceButtons(Vector3 basePosition)
	{
		PlaceButton(buttonPrevius, -1, basePosition);
		PlaceButton(buttonNext, slideList.ListSize - 1, basePosition);
	}
	
	/// <summary>
	/// The sign of direction picks the side: one separation (and buttonsSeparation) past the
	/// outermost dot.
	/// </summary>
	void PlaceButton(Button button, int direction, Vector3 basePosition)
	{
		float offset = (slideList.ListSize - 1) / 2f * separation + separation + buttonsSeparation;
		button.transform.position = basePosition + Vector3.right * (direction < 0 ? -offset : offset);
	}
	
	private void HandleButtonPressed(Button button)
	{
		slideList.SwitchToElementByOne(button == buttonNext ? 1 : -1);
	}
}
