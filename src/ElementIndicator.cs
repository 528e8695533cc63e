using UnityEngine;

public class ElementIndicator : MonoBehaviour {
	
	public SlideList slideList;
	
	public Button buttonNext;
	public Button buttonPrevius;
	
	private float separation;
	private float buttonsSeparation = 0.05f;
	
	private float indicatorSize;
	
	/// <summary>
	/// Both handlers are empty, so next and previous focus have no effect here.
	/// </summary>
	void Awake()
	{
		slideList.GotoNextFocus += HandleButtonNextButtonPressed;
		slideList.GotoPreviousFocus += HandleButtonPreviusButtonPressed;
	}

	void HandleButtonPreviusButtonPressed (Button obj)
	{
	}
	
	void HandleButtonNextButtonPressed (Button obj)
	{
	}
	
	void HandleSlideListFocusChange (int obj)
	{
	}

	void HandleSlideListElementAdded (ListElement obj)
	{
		SetIndicatorVisibility(true);
	}
	
	void SetIndicatorVisibility(bool state)
	{
	}
	
	void HandleSlideListListCleared ()
	{
		SetIndicatorVisibility(false);
	}
	
	void CreateIndicator()
	{
	}
	
	void PlaceIndicators()
	{
	}
	
	/// <summary>
	/// The previous button gets direction 1 and the next button ListSize minus 1.
	/// </summary>
	void PlaceButtons(Vector3 basePosition)
	{
		PlaceButton(buttonPrevius, 1, basePosition);
		PlaceButton(buttonNext, slideList.ListSize - 1, basePosition);
	}
	
	void PlaceButton(Button button, int direction, Vector3 basePosition)
	{
	}
	
	private void HandleButtonPressed(Button button)
	{
	}
}
