/*
 * Checks control behaviour inside menus and lists: wheel direction, seamless groups that split one
 * touch area among several controls, grid placement of children, menu open and close events,
 * credits scrolling and level buttons copied from a prefab. Each test builds its objects with
 * Make, optionally under a parent, and advances the engine host frame by frame. The constructor
 * gives every test a fresh MenuManager with an 800 by 600 screen and records its four menu events
 * in the order they are raised.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlsUiTests : EngineTest
{
	/// <summary>
	/// Menu events in the order they arrive, as "Open", "Close", "Opened" and "Closed".
	/// </summary>
	readonly List<string> events = new List<string>();

	public ControlsUiTests()
	{
		// The MenuManager's private static instance is cleared through reflection, so
		// MenuManager.Instance below builds a new manager for this test instead of reusing one
		// from an earlier test.
		typeof(MenuManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Screen.width = 800;
		Screen.height = 600;
		var cam = Make<Camera>("Camera", c => c.tag = "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		InputManager.Instance.SetAxis("steer", 0);
		MenuManager m = MenuManager.Instance;
		m.MenuOpen += x => events.Add("Open");
		m.MenuClose += x => events.Add("Close");
		m.MenuOpened += x => events.Add("Opened");
		m.MenuClosed += x => events.Add("Closed");
	}

	// Components are added to an inactive object so their fields are set before Awake, as in a scene.
	static T Make<T>(string name, System.Action<T> setup = null, float x = 0, Transform parent = null, params System.Type[] with) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		// With a parent, x is taken relative to it; with null, x is a world position.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, 0, 0);
		foreach (var t in with) go.AddComponent(t);
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	static readonly System.Type[] Touchable = { typeof(BoxCollider), typeof(ObserverCollider), typeof(exSprite) };

	static void Finger(float x, TouchPhase phase, float y = 0, int frames = 1)
	{
		// Touch id 0 at world point (x, y) on the z 0 plane; y comes after the phase here because
		// most calls in this class touch along the x axis only.
		Input.SetTouches(new Touch(0, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), phase));
		EngineHost.Step(frames);
	}

	// A group 6 wide over -3..3 with three controls: areas -3..-1, -1..1 and 1..3.
	static void Group<G>(System.Action<G> setup) where G : Component
	{
		Make<G>("Group", g =>
		{
			setup(g);
			// The 6 by 2 collider is set after setup, so the setup passed in cannot change the
			// group's size.
			g.GetComponent<BoxCollider>().size = new Vector3(6, 2, 1);
			var corner = g.GetComponent<CorneredElement>();
			corner.axisX = corner.axisY = false;
		}, 0, null, typeof(BoxCollider), typeof(CorneredElement));
		// One frame lets the group start up before any touch arrives.
		EngineHost.Step();
	}

	[Fact]
	public void WheelDraggedClockwiseOnTheRightHalfTurnsClockwise()
	{
		var wheel = Make<SteeringWheelGUI>("Wheel", w => { w.name = "steer"; w.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1); }, 0, null, Touchable);
		EngineHost.Step();

		Finger(0, TouchPhase.Began, 1.5f);
		// The mirror of the left-side drag: from (0, 1.5) to (1.5, 0) sweeps 90 degrees clockwise.
		Finger(1.5f, TouchPhase.Moved, 0, 2);   // a quarter turn clockwise, ending on the right
		// The steer value and wheel rotation are the left-side values with their signs flipped:
		// 0.159 and -57.3 degrees.
		Assert.Equal(0.159f, InputManager.Value(MyInput.steer), 3);
		Assert.Equal(Quaternion.AngleAxis(-57.3f, Vector3.forward), wheel.transform.localRotation);
	}

	[Fact]
	public void SeamlessHoldButtonsSplitTheAreaEvenly()
	{
		var log = new List<string>();
		var buttons = Enumerable.Range(0, 3).Select(i =>
		{
			// The buttons are plain objects with no position or collider of their own; only the
			// group's areas decide which one is pressed.
			var h = new GameObject("B" + i).AddComponent<HoldButton>();
			h.ButtonDown += () => log.Add("down " + i);
			return h;
		}).ToArray();
		Group<SeamlessHoldButtonGroup>(g => g.controlls = buttons);

		Finger(1.4f, TouchPhase.Began);
		Finger(0.6f, TouchPhase.Moved);
		// x 1.4 lies in the 1..3 area of button 2, and sliding to 0.6 enters the -1..1 area of
		// button 1, which is pressed next.
		Assert.Equal(new[] { "down 2", "down 1" }, log);
	}

	[Fact]
	public void SeamlessPedalsSplitEvenlyAndPressWhileSteering()
	{
		// Pedals at x -2, 0 and 2, one in the middle of each of the group's three areas.
		var pedals = new[] { -2f, 0, 2 }.Select(x => Make<Pedal>("P" + x, null, x, null, Touchable)).ToArray();
		foreach (var p in pedals) p.transform.position += Vector3.forward;   // behind the group
		Group<SeamlessControllGroup>(g => g.controlls = pedals);
		// A steer value other than 0 makes the group treat the player as steering.
		InputManager.Instance.SetAxis("steer", -0.2f);

		Finger(1.4f, TouchPhase.Began, 0, 10);   // the first press goes through, in the right area
		Assert.Equal(new[] { false, false, true }, pedals.Select(p => p.Value > 0.9f));
		// x -2 is in the first pedal's area, but with steer at -0.2 the third pedal stays the
		// pressed one.
		Finger(-2, TouchPhase.Moved, 0, 10);     // while steering the pressed pedal is kept
		Assert.Equal(new[] { false, false, true }, pedals.Select(p => p.Value > 0.9f));
		// The steer axis is static, so it is put back to 0 for later tests.
		InputManager.Instance.SetAxis("steer", 0);
	}

	[Fact]
	public void GridCentresAnOddRowOfPlacedChildrenOnItself()
	{
		GameObject grid = Make<PlaceChildrenOnGrid>("Grid", g =>
		{
			// Three children go in at local x 0, 1 and 2 under a grid raised to y 20, each with a
			// MeshRenderer added before its BoundsObject.
			g.transform.position = new Vector3(0, 20, 0);
			for (int i = 0; i < 3; i++)
				Make<BoundsObject>("Item" + i, null, i, g.transform, typeof(MeshRenderer));
		}).gameObject;
		EngineHost.Step(2);

		// After two frames the row sits at x -1, 0 and 1, centred on the grid, with every child
		// still at the grid's height of 20; values are rounded to 3 places before comparing.
		Assert.Equal(new[] { -1f, 0, 1, 20, 20, 20 }, grid.transform.Cast<Transform>()
			.Select(t => t.position.x).Concat(grid.transform.Cast<Transform>().Select(t => t.position.y))
			.Select(v => (float)System.Math.Round(v, 3)));
	}

	static Menu MakeMenu(string name, System.Action<Menu> setup)
	{
		// A BoxCollider is added before the caller's setup runs.
		return Make<Menu>(name, m => { m.gameObject.AddComponent<BoxCollider>(); setup(m); });
	}

	[Fact]
	public void MenuThatNeverAnimatesRaisesEachEventOnce()
	{
		MakeMenu("Popup", m => m.neverAnimate = true);
		EngineHost.Step();
		MenuManager.Instance.EnableMenu("Popup", false);
		MenuManager.Instance.DisableMenu("Popup", false);
		// The first Close and Closed come from the menu's own startup, before EnableMenu; after
		// that each call raises its pair once, with no extra or repeated event.
		Assert.Equal(new[] { "Close", "Closed", "Open", "Opened", "Close", "Closed" }, events);
	}

	[Fact]
	public void CreditsOfAnOffscreenMenuStartWhereTheyFirstStarted()
	{
		Menu menu = MakeMenu("Credits", m => m.offscreenPlacement = OffscreenPlacement.Top);
		// The credits sit inside the menu, moving at creditsSpeed 5.
		Credits credits = Make<Credits>("Scroll", c => c.creditsSpeed = 5, 0, menu.transform);
		EngineHost.Step();

		var heights = new List<float>();
		for (int i = 0; i < 2; i++)
		{
			// Each pass opens the menu, lets it run for 16 frames and records the credits' height
			// before closing it.
			MenuManager.Instance.EnableMenu("Credits", false);
			EngineHost.Step(16);
			heights.Add(credits.transform.localPosition.y);
			MenuManager.Instance.DisableMenu("Credits", false);
		}
		// The first opening leaves the credits between 2 and 3 units up, and the second opening
		// reaches the same height to 3 places.
		Assert.InRange(heights[0], 2f, 3f);
		Assert.Equal(heights[0], heights[1], 3);
	}

	[Fact]
	public void CopiedLevelButtonsShowTheirOwnIconOfTheChosenVehicle()
	{
		// The chosen mode, difficulty and vehicle decide which level buttons appear and which
		// vehicle icon each one shows.
		GameSettings.Instance.CurrentGameMode = GameMode.Marina1;
		GameSettings.Instance.CurrentDifficulty = GameDifficulty.Normal;
		GameSettings.Instance.CurrentVehicle = VehicleType.Zil131;
		Camera.main.orthographicSize = 3;
		SlideList list = Make<SlideList>("List", l => { l.direction = Direction.Increasing; l.elements = new List<ListElement>(); });
		// One page of 4 by 1 cells for the list to fill.
		Grid page = Make<Grid>("Page", p => { p.Width = 4; p.Height = 1; p.HorizontalOffset = 25; p.VerticalOffset = 100; }, 0, null, typeof(MeshRenderer));
		LevelButton prefab = Make<LevelButton>("Level", b =>
		{
			// Each named child is parented to the button, so a copy of the prefab carries its own
			// copy of every child.
			GameObject Child(string name) { var c = new GameObject(name); c.transform.parent = b.transform; return c; }
			b.stateParent = new[] { Child("Locked"), Child("Unlocked"), Child("Completed") };
			b.stars = new GameObject[0];
			// One icon per vehicle; only the current vehicle's icon is expected to be active.
			b.icons = new[] { VehicleType.Detroit, VehicleType.Zil131 }.Select(v => new LevelButton.CarIcon { vehicle = v, icon = Child(v.ToString()) }).ToArray();
			b.levelNumber = Child("Number").AddComponent<exSpriteFont>();
			b.levelScore = Child("Score").AddComponent<exSpriteFont>();
		}, 50, null, typeof(BoundsObject), typeof(MeshRenderer), typeof(BoxCollider));
		LevelListManager manager = Make<LevelListManager>("Levels", m =>
		{
			m.list = list;
			m.elements3D = new[] { page };
			m.listElement = prefab.GetComponent<BoundsObject>();
		});
		EngineHost.Step(20);

		// The manager is expected to have made 6 buttons from the prefab.
		Assert.Equal(6, manager.listElements.Count);
		// Every copy's icons are children of that copy rather than of the prefab, and only the
		// icon for the current vehicle is active.
		Assert.All(manager.listElements, b => Assert.Equal(new[] { (true, false), (true, true) },
			b.icons.Select(c => (c.icon.transform.parent == b.transform, c.icon.activeSelf))));
	}
}
