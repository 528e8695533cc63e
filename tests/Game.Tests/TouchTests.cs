/*
 * Drives touch-input components through a simulated engine. Each test builds objects with
 * colliders and feeds fake touches or mouse presses, placed by projecting world points through the
 * main camera. It then steps frames and checks the events, scales and positions that result. Make,
 * Box, Finger and Tap are the shared helpers, and the constructor supplies the camera every
 * projection needs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests : EngineTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own camera; Camera.main
	/// finds it by the tag, and z -10 puts the z = 0 plane in front of it.
	/// </summary>
	public TouchTests()
	{
		var cam = new GameObject("Camera").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// Places a new object named after T at (x, y, 0) with a default BoxCollider, added before T so
	/// the collider already exists when T is added.
	/// </summary>
	static T Make<T>(float x, float y = 0) where T : Component
	{
		var g = new GameObject(typeof(T).Name);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// x and y are world units on the z = 0 plane; the whole touch list is replaced by one touch
	/// with id 0, and that same touch and phase stay set for every stepped frame.
	/// </summary>
	static void Finger(float x, float y, TouchPhase phase, int frames = 1)
	{
		Input.SetTouches(new Touch(0, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), phase));
		EngineHost.Step(frames);
	}

	/// <summary>
	/// A tap is two frames at one point: Began, then Ended.
	/// </summary>
	static void Tap(float x, float y = 0) { Finger(x, y, TouchPhase.Began); Finger(x, y, TouchPhase.Ended); }

	[Fact]
	public void DispatcherRaisesTheFingerEventsOnTheColliderItBeganOn()
	{
		var obs = Make<ObserverCollider>(0);
		var log = new List<string>();
		obs.BeginTouchEvent += t => log.Add("begin " + t.CurrWorldPos.x.ToString("0"));
		obs.BeginMoveEvent += t => log.Add("beginmove");
		obs.MovingTouchEvent += t => log.Add("moving " + t.PrevWorldPos.x.ToString("0") + ">" + t.CurrWorldPos.x.ToString("0"));
		obs.EndMoveEvent += t => log.Add("endmove");
		obs.EndTouchEvent += t => log.Add("end " + t.StartWorldPos.x.ToString("0"));
		// One step before touching lets the component start before any input arrives.
		EngineHost.Step();

		// Began is held for two frames and Ended is sent twice below, yet the expected log has one
		// begin and one end, so repeated phases raise nothing new.
		Finger(0, 0, TouchPhase.Began, 2);
		Finger(3, 0, TouchPhase.Moved);   // off the collider: still its finger
		Finger(3, 0, TouchPhase.Ended);
		Finger(3, 0, TouchPhase.Ended);
		// The move reports previous x 0 and current x 3, and end reports the start position, not
		// where the finger lifted.
		Assert.Equal(new[] { "begin 0", "beginmove", "moving 0>3", "endmove", "end 0" }, log);

		log.Clear();
		Tap(3);                           // nothing under the finger
		obs.enabled = false;
		Tap(0);
		Assert.Empty(log);
		obs.enabled = true;
		// With no touches, the mouse button stands in for the finger; since the mouse never moves,
		// only begin and end are logged.
		Input.SetTouches();
		Input.mousePosition = Camera.main.WorldToScreenPoint(Vector3.zero);
		Input.SetMouseButton(0, true); EngineHost.Step();
		Input.SetMouseButton(0, false); EngineHost.Step();
		Assert.Equal(new[] { "begin 0", "end 0" }, log);
	}

	[Fact]
	public void ButtonIsPressedOnlyWhenReleasedOverIt()
	{
		var button = Make<Button>(0);
		int pressed = 0, released = 0;
		button.PressedEvent += b => pressed++;
		button.ReleasedEvent += b => released++;
		EngineHost.Step();

		Tap(0);
		Assert.Equal((1, 1), (pressed, released));
		// Sliding off before lifting raises ReleasedEvent but not PressedEvent.
		Finger(0, 0, TouchPhase.Began);
		Finger(4, 0, TouchPhase.Ended);   // slid off
		Assert.Equal((1, 2), (pressed, released));
	}

	[Fact]
	public void DelayButtonShowsPressedLookThenActsAfterTheDelay()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		var button = Make<ScalingDelayButton>(0);
		int pressed = 0;
		button.PressedEvent += b => pressed++;
		EngineHost.Step(2);
		// After two frames the idle look is a scale of 0.2, and a touch sets it to 1 at once.
		Assert.Equal(0.2f, button.transform.localScale.x, 3);

		Finger(0, 0, TouchPhase.Began);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Finger(0, 0, TouchPhase.Ended);
		// Release neither presses nor restores the idle look straight away; within the next five
		// frames the action fires and the scale returns to 0.2.
		Assert.Equal((1f, 0), (button.transform.localScale.x, pressed));
		EngineHost.Step(5);
		Assert.Equal((0.2f, 1), (button.transform.localScale.x, pressed));

		Finger(0, 0, TouchPhase.Began);
		Finger(4, 0, TouchPhase.Ended);   // slid off: idle look at once, no action
		EngineHost.Step(5);
		Assert.Equal((0.2f, 1), (button.transform.localScale.x, pressed));
	}

	/// <summary>
	/// Unlike Make, Box sizes the collider (width along x, 2 high, 1 deep) and can set a parent;
	/// position is in world space, so the parent does not shift x.
	/// </summary>
	static GameObject Box(string name, float x, float width, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(width, 2, 1);
		return g;
	}

	[Fact]
	public void HeldButtonStepsTheElementsBarUntilReleased()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		// DelayAccellTime is static, so this value stays set for later tests in the same process.
		METrafficController.DelayAccellTime = 0;
		var minus = Make<ScalingHoldButton>(-3);
		var plus = Make<ScalingHoldButton>(3);
		var barObject = new GameObject("Bar");
		// The object stays inactive until the slider's buttons and the bar's value are set; the
		// ElementsBar that GetComponent returns comes along with ElementsBarSlider.
		barObject.SetActive(false);
		var slider = barObject.AddComponent<ElementsBarSlider>();
		slider.buttons = new HoldButton[] { minus, plus };
		var bar = barObject.GetComponent<ElementsBar>();
		bar.val = 0.5f;
		barObject.SetActive(true);
		int down = 0, up = 0;
		plus.ButtonDown += () => down++;
		plus.ButtonUp += () => up++;
		EngineHost.Step(2);

		// Eight frames holding plus raise the bar from 0.5 to above 0.65, yet ButtonDown fires
		// once.
		Finger(3, 0, TouchPhase.Began, 8);
		Assert.Equal(1, down);
		Assert.True(bar.val > 0.65f);
		Finger(3, 0, TouchPhase.Ended, 10);
		float val = bar.val;
		EngineHost.Step(10);
		// Ten more frames after release leave the value unchanged.
		Assert.Equal(val, bar.val);
		Assert.Equal(1, up);
		Assert.Equal(0.2f, plus.transform.localScale.x, 3);   // idle, still touchable
		Finger(3, 0, TouchPhase.Began);
		Assert.Equal(2, down);
	}

	[Fact]
	public void SwitchButtonsToggleTheirLookAndTheGroupKeepsItsCurrentButtonOn()
	{
		var group = new GameObject("Group");
		// Each switch is kept inactive while defaultState and its two state objects are set.
		SwitchEnablingButton Switch(float x, bool on)
		{
			GameObject g = Box("Switch", x, 2, group.transform);
			g.SetActive(false);
			var b = g.AddComponent<SwitchEnablingButton>();
			b.defaultState = on;
			b.states = new[] { new GameObject("off"), new GameObject("on") };
			g.SetActive(true);                // the buttons wake before their group
			return b;
		}
		var a = Switch(-3, true);
		var b = Switch(3, false);
		group.AddComponent<ButtonGroup>();
		var changes = new List<bool>();
		b.StateChange += (state, button) => changes.Add(state);
		EngineHost.Step();
		// After one step each switch shows its defaultState: a on, b off.
		Assert.True(a.states[1].activeSelf && b.states[0].activeSelf && !b.states[1].activeSelf);

		Tap(-3);                          // the current button stays on
		Assert.True(a.states[1].activeSelf && !a.states[0].activeSelf);
		Tap(3);
		// Only b's change is recorded, turning on; tapping a records nothing for b.
		Assert.Equal(new[] { true }, changes);
		Assert.True(b.states[1].activeSelf && !b.states[0].activeSelf);
	}

	[Fact]
	public void StateControllStepsOnTapsAndSlidesAndShowsItsState()
	{
		// The collider is 8 wide, so every touch below lands on it.
		var control = Box("Gear", 0, 8).AddComponent<EnablingStateControll>();
		control.maxState = 2;
		control.allowRotateState = true;
		control.states = new[] { new GameObject("0"), new GameObject("1"), new GameObject("2") };
		var changes = new List<string>();
		control.StateChange += (state, last) => changes.Add(last + ">" + state);
		EngineHost.Step();
		Assert.True(control.states[0].activeSelf && !control.states[1].activeSelf);

		Tap(0);
		Finger(2, 0, TouchPhase.Began);
		Finger(0, 0, TouchPhase.Moved);   // 2 units = 154 px to the left
		Finger(0, 0, TouchPhase.Ended);
		Finger(0, 0, TouchPhase.Began);
		Finger(0.5f, 0, TouchPhase.Ended);// too short: a tap
		Tap(0);
		Tap(0);                           // past maxState: wraps
		// The first entry, 0>0, comes from the starting step, before any touch; then tap 0>1, left
		// slide 1>0, short slide as a tap 0>1, tap 1>2, and with allowRotateState set the tap past
		// maxState 2 goes to 0.
		Assert.Equal(new[] { "0>0", "0>1", "1>0", "0>1", "1>2", "2>0" }, changes);
		Assert.True(control.states[0].activeSelf && !control.states[2].activeSelf);
	}

	[Fact]
	public void OneFingerSlidesAcrossTheSeamlessHoldButtons()
	{
		GameObject group = Box("Strip", 0, 8);
		// Both axes are turned off on the CorneredElement.
		group.AddComponent<CorneredElement>().axisX = false;
		group.GetComponent<CorneredElement>().axisY = false;
		var log = new List<string>();
		HoldButton Hold(string name)
		{
			var h = new GameObject(name).AddComponent<HoldButton>();
			h.ButtonDown += () => log.Add(name + " down");
			h.ButtonUp += () => log.Add(name + " up");
			return h;
		}
		// The hold buttons have no colliders; the touch lands on the strip's 8-wide box, and the
		// group is assigned its controlls while inactive.
		var buttons = new[] { Hold("left"), Hold("right") };
		group.SetActive(false);
		group.AddComponent<SeamlessHoldButtonGroup>().controlls = buttons;
		group.SetActive(true);
		EngineHost.Step();

		Finger(-2, 0, TouchPhase.Began);
		Finger(2, 0, TouchPhase.Moved);
		Finger(2, 0, TouchPhase.Ended);
		// One finger moving from x -2 to 2 releases left before pressing right.
		Assert.Equal(new[] { "left down", "left up", "right down", "right up" }, log);
	}

	[Fact]
	public void CorneredElementSitsInItsCornerAndIsPlacedAgainWhenTheScreenChanges()
	{
		new GameObject("GUI").AddComponent<GUIManager>();
		var element = Box("Corner", 0, 2).AddComponent<CorneredElement>();
		element.placeByCollider = true;
		element.update = true;
		int placed = 0;
		element.ElementPlaced += () => placed++;
		EngineHost.Step(2);
		// Both expected values are one unit, half the box's 2-unit size, in from 5 * 4/3 and from
		// 5.
		Assert.Equal(5 * 4f / 3 - 1, element.transform.position.x, 3);
		Assert.Equal(4f, element.transform.position.y, 3);

		Screen.width = 1536;
		EngineHost.Step();
		Assert.Equal(9f, element.transform.position.x, 3);
		// ElementPlaced fired three times in total over the two first steps and the one after the
		// width change.
		Assert.Equal(3, placed);
	}

	[Fact]
	public void StretchComponentsCoverTheOrthographicView()
	{
		GameObject g = Box("Stretch", 0, 1);
		var border = g.AddComponent<exSpriteBorder>();
		g.AddComponent<StretchBorderToScreen>().boxCollider = border;
		g.AddComponent<StretchBoxColliderToScreen>().boxCollider = new GameObject("Other").AddComponent<BoxCollider>();
		g.AddComponent<StretchColliderToScreen>().axisY = false;
		g.AddComponent<StretchScaleToScreen>();
		EngineHost.Step();

		// The border holds half of the 13.33 width and 10 height used by the colliders and the
		// scale.
		Assert.True(new Vector3(6.665f, 5, 6.665f) == new Vector3(border.border.x, border.border.y, border.border.z));
		Assert.True(new Vector3(13.33f, 10, 1) == g.GetComponent<StretchBoxColliderToScreen>().boxCollider.size);
		// With axisY off, the own collider keeps its height of 2 and only its width is stretched.
		Assert.True(new Vector3(13.33f, 2, 1) == g.GetComponent<BoxCollider>().size);
		Assert.True(new Vector3(13.33f, 10, 1) == g.transform.localScale);
	}

	[Theory]
	[InlineData(480, 320, false)]
	[InlineData(1024, 768, true)]
	public void ObjectsAdaptToTheDevice(int width, int height, bool hd)
	{
		Screen.width = width;
		Screen.height = height;
		var g = new GameObject("Device");
		// The parent stays inactive until its scale, device components and child are set.
		g.SetActive(false);
		g.transform.localScale = new Vector3(2, 2, 2);
		g.AddComponent<ScaleObjectToDevice>();
		g.AddComponent<MoveObjectOnDevice>().newPosition = new Vector3(1, 2, 3);
		var child = new GameObject("Child");
		child.transform.parent = g.transform;
		child.AddComponent<IgnorParentScale>();
		g.SetActive(true);
		var shown = new GameObject("HD only");
		shown.AddComponent<EnableObjectForDevice>().enabledInHD = true;
		var s = new GameObject("Sprite");
		s.SetActive(false);
		var aspect = s.AddComponent<SetSpriteScaleToAspect>();
		aspect.sprite = s.AddComponent<exSprite>();
		aspect.scaleMin = 0.5f;
		aspect.scaleMax = 1.5f;
		s.SetActive(true);
		EngineHost.Step();

		Assert.Equal(hd, shown.activeSelf);
		// The starting scale of 2 is kept on the larger screen and becomes 0.66 on the smaller
		// one.
		Assert.Equal(hd ? 2f : 0.66f, g.transform.localScale.x, 3);
		Assert.Equal(hd ? Vector3.zero : new Vector3(1, 2, 3), g.transform.localPosition);
		// The child's world scale stays 1 whatever its parent's scale ends up as.
		Assert.Equal(1f, child.transform.lossyScale.x, 3);
		Assert.Equal(hd ? 0.5f : 0.875f, s.transform.localScale.x, 3);   // 4:3 vs 3:2
	}
}
