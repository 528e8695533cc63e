/*
 * Drives the sliding list, its indicator, clipping, layer hiding, grid layout and level list
 * through a headless engine, one frame at a time. Each test builds objects in code, feeds
 * simulated touches, and asserts positions, focus, layers and events. Make and Child build the
 * scene. Tap and Touch turn world points into screen touches through the camera built in the
 * constructor, so that camera and the 800x600 screen must exist before any touch is sent. Page and
 * Slide build a SlideList of 4-wide pages, each with a button. The level test also reads
 * GameSettings, so it sets every field it depends on first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ListsTests : EngineTest
{
	public ListsTests()
	{
		// 800x600 with orthographicSize 3: the camera sees 8 x 6 world units around the origin.
		Screen.width = 800;
		Screen.height = 600;
		GameObject cam = new GameObject("Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 3;
		cam.transform.position = new Vector3(0, 0, -10);
	}

	// An inactive object gets its components and Inspector values, then wakes.
	static GameObject Make(string name, System.Action<GameObject> setup)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		setup(go);
		go.SetActive(true);
		return go;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static void Tap(Component button)
	{
		// A tap is a touch that begins and ends at the same point with no moves: two engine frames
		// in all.
		Touch(button.transform.position, button.transform.position, 0);
	}

	static void Touch(Vector3 from, Vector3 to, int moves, System.Action beforeRelease = null)
	{
		// Each finger position is sent as touch 0 and followed by exactly one engine frame, so a
		// drag with n moves takes n + 2 frames; with moves 0 the loop body never runs and the
		// fraction i / moves is never computed.
		void Finger(Vector3 at, TouchPhase phase)
		{
			Input.SetTouches(new Touch(0, Camera.main.WorldToScreenPoint(at), phase));
			EngineHost.Step();
		}
		Finger(from, TouchPhase.Began);
		for (int i = 1; i <= moves; i++) Finger(Vector3.Lerp(from, to, (float)i / moves), TouchPhase.Moved);
		// beforeRelease runs after the last move and before Ended, so a test can check the
		// mid-drag state, such as where the list sits under the finger.
		if (beforeRelease != null) beforeRelease();
		Finger(to, TouchPhase.Ended);
		// Clearing the touches leaves no finger down for the frames that follow.
		Input.SetTouches();
	}

	// A page: a ListElement with a renderer, 4 wide, and a button on it nearer the camera.
	static ListElement Page(int i)
	{
		GameObject page = new GameObject("Page" + i);
		page.AddComponent<MeshRenderer>();
		page.transform.localScale = new Vector3(4, 1, 1);
		// Local z -1 puts the button between the page and the camera at z -10, so a touch on it
		// reaches the button's collider before anything behind it.
		GameObject button = Child(page, "Button", new Vector3(0, 0, -1));
		// Scaled by 0.25 under a parent 4 wide, the button is 1 world unit wide, and its default
		// unit box collider spans y -0.5 to 0.5 around the page centre; the list's 2-high collider
		// reaches y 1, so a touch at y 0.8 misses the button.
		button.transform.localScale = new Vector3(0.25f, 1, 1);
		button.AddComponent<BoxCollider>();
		button.AddComponent<Button>();
		return page.AddComponent<ListElement>();
	}

	static SlideList Slide(bool blockOne, int pages, System.Action<GameObject> more = null)
	{
		return Make("List", go =>
		{
			SlideList list = go.AddComponent<SlideList>();
			list.direction = Direction.Increasing;
			list.blockOneElement = blockOne;
			// With this flag the list's box collider takes the size given to VisibleArea, checked
			// below as 4 x 2 x 1.
			list.matchColliderToVisibleArea = true;
			// The list lays its pages one page width apart: x 0, 4, 8 and 12 for four 4-wide
			// pages.
			list.elements = Enumerable.Range(0, pages).Select(Page).ToList();
			if (more != null) more(go);
		}).GetComponent<SlideList>();
	}

	[Theory]
	[InlineData(false, -3f, 1)]
	[InlineData(false, -7f, 2)]
	[InlineData(true, -7f, 1)]
	[InlineData(true, -0.5f, 1)]
	[InlineData(true, 2f, 0)]
	public void DragMovesTheListAndReleaseEasesToAnElement(bool blockOne, float dragX, int focus)
	{
		SlideList list = Slide(blockOne, 4);
		var focusChanges = new List<int>();
		list.FocusChange += focusChanges.Add;
		list.VisibleArea = new Vector2(4, 2);
		Assert.Equal(new Vector3(4, 2, 1), list.GetComponent<BoxCollider>().size);
		Assert.Equal(new[] { 0f, 4f, 8f, 12f }, list.elements.Select(e => e.transform.position.x));
		EngineHost.Step();

		// Started on the list's own collider, above the page buttons.
		Touch(new Vector3(0, 0.8f, 0), new Vector3(dragX, 0.8f, 0), 4,
			() => Assert.Equal(dragX, list.elements[0].transform.position.x, 3));
		// Fifteen frames are enough for the release ease to settle before focus and position are
		// checked.
		EngineHost.Step(15);

		// Worked cases: without blockOne, a drag to -7 leaves page 1 at -3 and page 2 at 1, so
		// page 2 is nearest x 0 and takes focus. With blockOne the same drag stops at page 1, even
		// a -0.5 drag moves one page, and a rightward drag from page 0 stays on 0.
		Assert.Equal(focus, list.FocusedElementIndex);
		Assert.Equal(0, list.elements[focus].transform.position.x, 3);
		// FocusChange fires exactly once per release, even when focus ends where it began.
		Assert.Equal(new[] { focus }, focusChanges);
	}

	[Fact]
	public void IndicatorFollowsTheFocusAndItsButtonsStepThePages()
	{
		// The list starts empty and gets its pages through AddElement, so the three dots checked
		// below come from those calls.
		SlideList list = Slide(false, 0);
		Button next = Make("Next", go => go.AddComponent<BoxCollider>()).AddComponent<Button>();
		Button previous = Make("Previous", go => go.AddComponent<BoxCollider>()).AddComponent<Button>();
		GameObject dot = new GameObject("Dot");
		dot.transform.localScale = Vector3.one * 0.2f;
		ElementIndicator indicator = Make("Indicator", go =>
		{
			go.transform.position = new Vector3(0, -2, -1);
			ElementIndicator i = go.AddComponent<ElementIndicator>();
			i.slideList = list;
			i.buttonNext = next;
			i.buttonPrevius = previous;
			i.indicator = dot;
		}).GetComponent<ElementIndicator>();
		for (int i = 0; i < 3; i++) list.AddElement(Page(i));
		EngineHost.Step();

		// The dots are the indicator's children: the focused one keeps the template's 0.2 scale
		// and the others get half of it.
		Transform[] dots = indicator.transform.Cast<Transform>().ToArray();
		System.Func<float[]> sizes = () => dots.Select(d => d.localScale.x).ToArray();
		Assert.Equal(new[] { 0.2f, 0.1f, 0.1f }, sizes());
		Assert.Equal(0.85f, next.transform.position.x, 3);
		// Previous is hidden on the first page and shows again once focus moves to page 1.
		Assert.False(previous.gameObject.activeSelf);

		string steps = "";
		// Each button tap fires one step event, so next then previous gives "+-".
		list.GotoNextFocus += b => steps += "+";
		list.GotoPreviousFocus += b => steps += "-";
		Tap(next);
		EngineHost.Step(15);
		Assert.Equal(1, list.FocusedElementIndex);
		Assert.Equal(new[] { 0.1f, 0.2f, 0.1f }, sizes());
		Assert.True(previous.gameObject.activeSelf);

		Tap(previous);
		EngineHost.Step(15);
		Assert.Equal(0, list.FocusedElementIndex);
		Assert.Equal("+-", steps);

		// Clearing the list hides every dot and the next button.
		list.ClearList();
		Assert.All(dots, d => Assert.False(d.gameObject.activeSelf));
		Assert.False(next.gameObject.activeSelf);
	}

	[Fact]
	public void ListFitsTheScreenAndClippingAndLayersFollowIt()
	{
		SlideList list = Slide(false, 0, go =>
		{
			SlideListElementHider hider = go.AddComponent<SlideListElementHider>();
			hider.guiLayerVisible = "GUI";
			hider.guiLayerInvisible = "Interface_01";
		});
		exClipping clipping = Make("Clip", go =>
		{
			go.AddComponent<exClipping>();
			go.AddComponent<ListElementClipping>().list = list;
		}).GetComponent<exClipping>();
		Make("Manager", go =>
		{
			ListManager manager = go.AddComponent<ListManager>();
			manager.list = list;
			manager.matchListWidthToScreen = true;
			manager.widthMargin = 2;
		});
		EngineHost.Step();
		// With matchListWidthToScreen the manager sets a list width that the clipping range
		// reports as x from -2 to 2.
		Assert.Equal(new Vector4(-2, 2, 0, 0), clipping.Range);

		// Zeroing the range and then adding pages shows that AddElement applies the clipping range
		// again.
		clipping.ChangeClippingRange(Vector4.zero);
		for (int i = 0; i < 3; i++) list.AddElement(Page(i));
		Assert.Equal(new Vector4(-2, 2, 0, 0), clipping.Range);

		list.SetCurrentElement(1, false);
		System.Func<int[]> layers = () => list.elements.Select(e => e.GetComponentInChildren<Button>().gameObject.layer).ToArray();
		// After SetCurrentElement(1, false), the focused page's button is on layer 8 and the other
		// two are on layer 9.
		Assert.Equal(new[] { 9, 8, 9 }, layers());
		// A tap on a page's button presses it; a drag from it slides the list.
		Button button = list.elements[1].GetComponentInChildren<Button>();
		int pressed = 0;
		button.PressedEvent += b => pressed++;
		Tap(button);
		// A touch with no movement counts as exactly one press.
		Assert.Equal(1, pressed);
		// During the drag every button is on layer 8, and after release the layers follow the new
		// focus. With page 1 at x 0, a 3-unit drag left puts page 2 at 4 - 3 = 1 and page 1 at -3,
		// so page 2 is nearest and takes focus.
		Touch(button.transform.position, button.transform.position + Vector3.left * 3, 3, () => Assert.Equal(new[] { 8, 8, 8 }, layers()));
		EngineHost.Step(15);
		Assert.Equal(2, list.FocusedElementIndex);
		Assert.Equal(new[] { 9, 9, 8 }, layers());
	}

	[Fact]
	public void PlaceChildrenOnGridLaysTheBoundsObjectsIntoCells()
	{
		GameObject grid = Make("Grid", go =>
		{
			go.AddComponent<PlaceChildrenOnGrid>();
			for (int i = 0; i < 4; i++)
			{
				GameObject child = Child(go, "Item" + i, new Vector3(i, 0, 0));
				child.AddComponent<MeshRenderer>();
				if (i == 0) child.AddComponent<MultiRendererBoundsObject>(); else child.AddComponent<BoundsObject>();
			}
		});
		EngineHost.Step(2);

		Transform[] items = grid.transform.Cast<Transform>().ToArray();
		// The items start at x 0 to 3 and end one unit apart, centred on the grid's origin. The
		// first uses MultiRendererBoundsObject and the rest use BoundsObject, so both kinds are
		// laid out; rounding to 3 places absorbs float error.
		Assert.Equal(new[] { -1.5f, -0.5f, 0.5f, 1.5f }, items.Select(t => (float)System.Math.Round(t.position.x, 3)));
	}

	static LevelButton LevelPrefab()
	{
		return Make("Level", go =>
		{
			// The template sits at y 50, far outside the camera's 6-unit-high view, so touches on
			// the list never reach it; the page template below sits at y 60 for the same reason.
			go.transform.position = new Vector3(0, 50, 0);
			go.AddComponent<BoundsObject>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			LevelButton button = go.AddComponent<LevelButton>();
			// stateParent holds one child per state, in the order Locked, Unlocked, Completed.
			// ShownState returns the index of the first active one, or -1 if none is active.
			button.stateParent = new[] { "Locked", "Unlocked", "Completed" }.Select(n => Child(go, n, Vector3.zero)).ToArray();
			button.stars = Enumerable.Range(0, 3).Select(i => Child(go, "Star", Vector3.zero)).ToArray();
			button.icons = new LevelButton.CarIcon[0];
			button.levelNumber = Child(go, "Number", Vector3.zero).AddComponent<exSpriteFont>();
			button.levelScore = Child(go, "Score", Vector3.zero).AddComponent<exSpriteFont>();
		}).GetComponent<LevelButton>();
	}

	static int ShownState(LevelButton button)
	{
		return System.Array.FindIndex(button.stateParent, p => p.activeSelf);
	}

	[Fact]
	public void LevelListShowsSavedLevelsReloadsOnSettingsAndLoadsOpenLevels()
	{
		// All settings are set before the manager is built, so its first build reads them.
		GameSettings.Instance.CurrentGameMode = GameMode.Marina1;
		GameSettings.Instance.CurrentDifficulty = GameDifficulty.Normal;
		GameSettings.Instance.CurrentVehicle = VehicleType.Detroit;
		Application.loadedLevelName = "";
		SlideList list = Slide(false, 0);
		// The page template: 4 x 1, cells 25% wide and 100% high, so one row of 4 levels.
		Grid page = new GameObject("Page").AddComponent<Grid>();
		page.gameObject.AddComponent<MeshRenderer>();
		page.transform.position = new Vector3(0, 60, 0);
		page.Width = 4; page.Height = 1; page.HorizontalOffset = 25; page.VerticalOffset = 100;
		LevelButton prefab = LevelPrefab();
		LevelListManager manager = Make("Levels", go =>
		{
			LevelListManager m = go.AddComponent<LevelListManager>();
			m.list = list;
			m.elements3D = new[] { page };
			m.listElement = prefab.GetComponent<BoundsObject>();
			m.matchListWidthToScreen = true;
			m.widthMargin = 2;
		}).GetComponent<LevelListManager>();
		EngineHost.Step(20);

		// Detroit, Marina1, Normal: four completed levels, the fifth open, the sixth locked; 4 to a page.
		List<LevelButton> levels = manager.listElements;
		// Six levels at four per page make two pages. Focus goes to page 1 because the first open
		// level, the fifth (index 4), falls on page 4 / 4 = 1; for Zil131 below, level 1 gives
		// page 0.
		Assert.Equal(2, list.ListSize);
		Assert.Equal(1, list.FocusedElementIndex);
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, levels.Select(b => b.levelNumber.Text));
		Assert.Equal(new[] { 2, 2, 2, 2, 1, 0 }, levels.Select(ShownState));
		Assert.Equal(new[] { "1:05", "1:11", "1:20", "1:30", "-- --", "-- --" }, levels.Select(b => b.levelScore.Text));
		Assert.Equal(new[] { true, true, false }, levels[1].stars.Select(s => s.activeSelf));
		// Cells are 25% of a 4-wide page, so 1 unit each; the second cell's centre lies -2 + 1.5 =
		// -0.5 from the page centre.
		Assert.Equal(-0.5f, levels[1].transform.position.x - list.elements[0].transform.position.x, 3);

		// Zil131 has only its first level open: the list is rebuilt and goes back to the first page.
		GameSettings.Instance.CurrentVehicle = VehicleType.Zil131;
		// Nothing calls the manager here: changing the setting and letting frames pass is enough
		// for the list to be rebuilt.
		EngineHost.Step(20);
		levels = manager.listElements;
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, levels.Select(ShownState));
		Assert.Equal(0, list.FocusedElementIndex);

		// No data for Kids: every level is locked.
		GameSettings.Instance.CurrentDifficulty = GameDifficulty.Kids;
		// No frame runs between the setting change and this check, so the buttons are relocked as
		// soon as the difficulty changes.
		Assert.All(manager.listElements, b => Assert.Equal(0, ShownState(b)));
		GameSettings.Instance.CurrentDifficulty = GameDifficulty.Normal;
		EngineHost.Step(20);
		levels = manager.listElements;

		// A locked level stays; an open one loads its scene, which unloads this one.
		// A drag that starts on an open level slides the list and loads nothing.
		Touch(levels[0].transform.position, levels[0].transform.position + Vector3.left, 2);
		EngineHost.Step(15);
		Assert.Equal("", Application.loadedLevelName);
		// The locked level 2 (index 1) is tapped first because it loads nothing; tapping the open
		// level 1 then loads Marina1_1, after which this scene's objects are gone.
		foreach (int tapped in new[] { 1, 0 })
		{
			Tap(levels[tapped]);
			EngineHost.Step(5);
			Assert.Equal(tapped == 1 ? "" : "Marina1_1", Application.loadedLevelName);
		}
		// Loading the scene destroys the manager, and Unity's overloaded == reports a destroyed
		// component as null.
		Assert.True(manager == null);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	// Prices per vehicle of one level, written "Zil131=10 UAZ=30".
	static SerializableDictionary<VehicleType, LevelScoreData> Table(string prices)
	{
		// Each space-separated entry gives a vehicle name and a price, and an empty string yields
		// an empty table. An unknown name throws from Enum.Parse, and an entry with no '=' throws
		// on index [1].
		var table = new SerializableDictionary<VehicleType, LevelScoreData>();
		foreach (string entry in prices.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			table[System.Enum.Parse<VehicleType>(entry.Split('=')[0])] = new LevelScoreData(1, float.Parse(entry.Split('=')[1]));
		return table;
	}

	[Theory]
	[InlineData(VehicleType.Detroit, 30, "", "Detroit=30")]
	[InlineData(VehicleType.Detroit, 30, "Detroit=40", "Detroit=40")]
	[InlineData(VehicleType.Zil131, 50, "Zil131=10", "Zil131=10 FastBoatUS=50")]
	[InlineData(VehicleType.Zil131, 5, "Zil131=10", "Zil131=10")]
	[InlineData(VehicleType.FastBoatUS, 50, "FastBoatUS=10", "FastBoatUS=10 Zil131=50")]
	[InlineData(VehicleType.UAZ, 50, "UAZ=10", "UAZ=50")]
	[InlineData(VehicleType.UAZ, 50, "UAZ=10 Zil131=-1", "UAZ=50 Zil131=-1")]
	[InlineData(VehicleType.UAZ, 100, "UAZ=30 Zil131=20", "UAZ=30 Zil131=100 Military=70")]
	[InlineData(VehicleType.UAZ, 20, "UAZ=30 Zil131=20", "UAZ=30 Zil131=20")]
	[InlineData(VehicleType.UAZ, 5, "UAZ=-1 Zil131=20", "UAZ=-1 Zil131=5 Military=6")]
	[InlineData(VehicleType.Military, 40, "Military=10", "Military=40")]
	[InlineData(VehicleType.Military, 100, "Military=30 Zil131=20", "Military=30 Zil131=100 UAZ=70")]
	public void ApplyScoresFollowsTheVehicleRules(VehicleType vehicle, float saved, string before, string after)
	{
		// The second level has no saved score: it is skipped.
		var scores = new List<SerializableDictionary<VehicleType, LevelScoreData>> { Table(before), Table("") };
		// scores is passed by ref, and the asserts read its tables afterwards, one per level in
		// the same order as the saved list.
		ScoreRules.ApplyScores(vehicle, new List<LevelScoreData> { new LevelScoreData(3, saved), null }, ref scores);
		Assert.Empty(scores[1]);

		var expected = Table(after);
		// Key sets are compared sorted, so their order does not matter, and only Price is compared
		// per key. From the data: UAZ saving 100 against "UAZ=30 Zil131=20" keeps UAZ at 30,
		// raises Zil131 to 100 and adds Military at 70.
		Assert.Equal(expected.Keys.OrderBy(k => k), scores[0].Keys.OrderBy(k => k));
		Assert.All(expected, e => Assert.Equal(e.Value.Price, scores[0][e.Key].Price));
	}

	[Fact]
	public void BoundsObjectsTakeInTheirRenderersBounds()
	{
		foreach (System.Type type in new[] { typeof(BoundsObject), typeof(MultiRendererBoundsObject) })
		{
			// Both BoundsObject and MultiRendererBoundsObject, cast to BoundsObject and
			// initialised by hand on an object at x 5, must store bounds whose max equals their
			// renderer's.
			GameObject go = Make("Item", g => { g.transform.position = new Vector3(5, 0, 0); g.AddComponent<MeshRenderer>(); });
			var item = (BoundsObject)go.AddComponent(type);
			item.Init();
			Assert.Equal(go.transform.renderer.bounds.max, ((Bounds)Field(typeof(BoundsObject), "bounds", item)).max);
		}
	}
}
