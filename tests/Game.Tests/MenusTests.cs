/*
 * Tests the menu system: MenuManager opening, closing and switching menus, their slide tweens,
 * locking menus that catch touches, dimmers, scrolling credits and the Animator coroutines. The
 * constructor resets the MenuManager singleton and records its four events as "Open:", "Close:",
 * "Opened:" and "Closed:" strings, so each test can assert the exact order in which transitions
 * start and finish. Make builds components on an inactive object, and MakeMenu adds a 20 x 20
 * collider and an ObserverCollider to each menu. Taps sends a begin, an end and an empty touch
 * set, one frame each. Animator coroutines run on a bare Window and advance with EngineHost.Step.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenusTests : EngineTest
{
	readonly Camera cam;
	/// <summary>
	/// Open and Close are added when a transition starts, Opened and Closed when it ends.
	/// </summary>
	readonly List<string> events = new List<string>();

	public MenusTests()
	{
		// MenuManager is a plain singleton: start each test with a fresh one.
		typeof(MenuManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		cam = new GameObject("Camera").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		// The handlers are attached to the manager that Instance returns after the reset.
		MenuManager m = MenuManager.Instance;
		m.MenuOpen += x => events.Add("Open:" + x.name);
		m.MenuClose += x => events.Add("Close:" + x.name);
		m.MenuOpened += x => events.Add("Opened:" + x.name);
		m.MenuClosed += x => events.Add("Closed:" + x.name);
	}

	// Components are added to an inactive object so their fields are set before Awake, as in a scene.
	static T Make<T>(string name, System.Action<T> setup, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		T c = go.AddComponent<T>();
		setup(c);
		go.SetActive(true);
		return c;
	}

	static Menu MakeMenu(string name, bool isDefault = false, OffscreenPlacement placement = OffscreenPlacement.none, bool locking = false)
	{
		return Make<Menu>(name, m =>
		{
			// The 20 x 20 collider is larger than the camera's view in these tests, so a touch
			// anywhere on screen lands on the menu.
			m.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
			m.gameObject.AddComponent<ObserverCollider>();
			m.isDefault = isDefault;
			m.offscreenPlacement = placement;
			m.isLockingMenu = locking;
			m.ease = Ease.EaseInOutSine;
		});
	}

	int Taps(ObserverCollider target)
	{
		int n = 0;
		// Each call counts only its own handler. Three frames (begin, end, no touch) let the touch
		// finish before the count is returned.
		target.BeginTouchEvent += t => n++;
		Input.SetTouches(new Touch(0, cam.WorldToScreenPoint(target.transform.position), TouchPhase.Began));
		EngineHost.Step();
		Input.SetTouches(new Touch(0, cam.WorldToScreenPoint(target.transform.position), TouchPhase.Ended));
		EngineHost.Step();
		Input.SetTouches();
		EngineHost.Step();
		return n;
	}

	[Fact]
	public void MenuManagerOpensTheDefaultMenuThenSwitchesAndClosesMenus()
	{
		Menu main = MakeMenu("Main", isDefault: true, placement: OffscreenPlacement.Left);
		Menu options = MakeMenu("Options", placement: OffscreenPlacement.Right);
		EngineHost.Step(20);
		// At start the default menu opens with an animation while the other menu closes at once,
		// so Close and Closed for Options come before Opened for Main.
		Assert.Equal(new[] { "Open:Main", "Close:Options", "Closed:Options", "Opened:Main" }, events);
		Assert.True(main.gameObject.activeSelf);
		Assert.False(options.gameObject.activeSelf);

		events.Clear();
		MenuManager.Instance.EnableMenu("Options");
		// EnableMenu starts both transitions synchronously: Close for the current menu and Open
		// for the new one fire before any frame runs, and Closed and Opened follow only as frames
		// pass.
		Assert.Equal(new[] { "Close:Main", "Open:Options" }, events);
		EngineHost.Step(20);
		Assert.Equal(new[] { "Close:Main", "Open:Options", "Closed:Main", "Opened:Options" }, events);
		Assert.False(main.gameObject.activeSelf);

		// Without overriding, a menu opens on top and the current one stays open.
		events.Clear();
		MenuManager.Instance.EnableMenu("Main", false, false);
		// With both flags false, Open and Opened fire within the same call.
		Assert.Equal(new[] { "Open:Main", "Opened:Main" }, events);
		events.Clear();
		MenuManager.Instance.DisableCurrent(false);
		Assert.Equal(new[] { "Close:Options", "Closed:Options" }, events);
		Assert.False(options.gameObject.activeSelf);
		events.Clear();
		// Once DisableCurrent(false) has closed Options there is no current menu, so a second call
		// fires nothing even though Main is still open.
		MenuManager.Instance.DisableCurrent();
		Assert.Empty(events);
		MenuManager.Instance.DisableMenu("Main", OffscreenPlacement.Bottom);
		EngineHost.Step(20);
		Assert.Equal(new[] { "Close:Main", "Closed:Main" }, events);

		Object.Destroy(options.gameObject);
		EngineHost.Step();
		// A destroyed menu is no longer found by name, so enabling it throws KeyNotFoundException.
		Assert.Throws<KeyNotFoundException>(() => MenuManager.Instance.EnableMenu("Options"));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void MenuSlidesInFromItsSideAndOutToAnother()
	{
		Menu menu = MakeMenu("Slide", placement: OffscreenPlacement.Top);
		EngineHost.Step();
		MenuManager.Instance.EnableMenu("Slide");
		// Top placement starts the menu at y 10, which with the half-height of 5 used below is one
		// full view height above its rest position.
		Assert.Equal(new Vector3(0, 10, 0), menu.transform.localPosition);
		Assert.True(menu.IsAnimating);
		EngineHost.Step(8);
		float y = menu.transform.localPosition.y;
		Assert.InRange(y, 0.5f, 9.5f);
		EngineHost.Step(10);
		Assert.Equal(Vector3.zero, menu.transform.localPosition);
		Assert.False(menu.IsAnimating);
		Assert.Equal("Opened:Slide", events[events.Count - 1]);

		MenuManager.Instance.DisableMenu("Slide", OffscreenPlacement.Left);
		EngineHost.Step(8);
		Assert.InRange(menu.transform.localPosition.x, -13.3f, -0.5f);
		// The object stays active through the slide-out and is deactivated only when it ends.
		Assert.True(menu.gameObject.activeSelf);
		EngineHost.Step(10);
		// Leaving to the Left ends one full view width out: -2 × 5 × aspect.
		Assert.Equal(-2 * 5 * cam.aspect, menu.transform.localPosition.x, 3);
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void NeverAnimatedMenuJumpsAndFinishesAtOnce()
	{
		Menu menu = MakeMenu("Still", placement: OffscreenPlacement.Bottom);
		// neverAnimate is set after Awake but before the first frame, and it still takes effect.
		menu.neverAnimate = true;
		EngineHost.Step();
		events.Clear();
		MenuManager.Instance.EnableMenu("Still");
		// All four events fire inside the EnableMenu and DisableMenu calls, with no frame in
		// between.
		Assert.Equal(new[] { "Open:Still", "Opened:Still" }, events);
		Assert.Equal(Vector3.zero, menu.transform.localPosition);
		Assert.False(menu.IsAnimating);
		MenuManager.Instance.DisableMenu("Still");
		Assert.Equal(new[] { "Open:Still", "Opened:Still", "Close:Still", "Closed:Still" }, events);
		Assert.False(menu.gameObject.activeSelf);
	}

	[Fact]
	public void LockingMenuCatchesTouchesMeantForWhatIsBehindIt()
	{
		ObserverCollider behind = Make<ObserverCollider>("Behind", o => o.gameObject.AddComponent<BoxCollider>());
		// Behind sits at z 5, beyond the menus at z 0 as seen from the camera at z -10, so a
		// menu's collider is met first.
		behind.transform.position = new Vector3(0, 0, 5);
		MakeMenu("Lock", locking: true);
		MakeMenu("Free");
		EngineHost.Step();

		MenuManager.Instance.EnableMenu("Lock", false);
		// With the locking menu open the tap never reaches Behind; once Free has replaced it, the
		// same tap does.
		Assert.Equal(0, Taps(behind));
		MenuManager.Instance.EnableMenu("Free", false);
		Assert.Equal(1, Taps(behind));
	}

	[Theory]
	[InlineData(typeof(Dimmer))]
	[InlineData(typeof(DimmerMenus))]
	public void DimmerDarkensWhileItsMenusAreOpen(System.Type type)
	{
		MakeMenu("Popup", locking: true);
		MakeMenu("Other");
		var go = new GameObject("Dimmer");
		go.SetActive(false);
		// dynamic lets both dimmer types be set up through the same field names without a shared
		// type.
		dynamic dimmer = go.AddComponent(type);
		dimmer.dimmMenus = new[] { "Popup" };
		dimmer.dimmerCamera = cam;
		go.SetActive(true);
		EngineHost.Step();

		MenuManager.Instance.EnableMenu("Other", false, false);
		// A menu not listed in dimmMenus leaves the dimmer either without a mesh or with its
		// renderer off.
		Assert.True(go.GetComponent<MeshFilter>() == null || !go.transform.renderer.enabled);

		MenuManager.Instance.EnableMenu("Popup", false, false);
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		EngineHost.Step(5);
		// The fade is read from vertex colour alpha: partway after 5 frames, and 0.6 after 20.
		Assert.InRange(mesh.colors[0].a, 0.05f, 0.55f);
		EngineHost.Step(15);
		Assert.Equal(0.6f, mesh.colors[3].a, 3);
		Assert.True(go.transform.renderer.enabled);
		Assert.True(go.transform.collider.enabled);
		// The collider is sized to the whole view, 2 × 5 × aspect wide and 10 high.
		Assert.Equal(new Vector3(2 * 5 * cam.aspect, 10, 0), ((BoxCollider)go.transform.collider).size);

		MenuManager.Instance.DisableMenu("Popup", false);
		// Closing disables the collider at once, while the fade-out runs over the following frames
		// before the renderer is switched off.
		Assert.False(go.transform.collider.enabled);
		EngineHost.Step(20);
		Assert.Equal(0f, mesh.colors[0].a);
		Assert.False(go.transform.renderer.enabled);
	}

	[Fact]
	public void CreditsScrollAndFadeWhileTheirMenuIsOpen()
	{
		Menu menu = MakeMenu("Credits");
		MakeMenu("Else");
		Credits credits = Make<Credits>("Scroll", c => { c.creditsSpeed = 5; c.hidingDistance = 3; }, menu.transform);
		credits.parent = new GameObject("Edge").transform;
		exSpriteFont title = new GameObject("Title").AddComponent<exSpriteFont>();
		exSpriteFont person = new GameObject("Person").AddComponent<exSpriteFont>();
		Credit credit = Make<Credit>("Block", c => { c.title = title; c.person = person; c.lineSpacing = 1; }, credits.transform);
		// The title is moved under the block after Credit's setup, so all three lines share the
		// block as parent.
		title.transform.parent = credit.transform;
		credit.Data = new CreditData("Team", new[] { "Ann", "Bob" });
		var lines = credit.Lines;
		Assert.Equal(new[] { "Team", "Ann", "Bob" }, lines.ConvertAll(l => l.Text));
		// lineSpacing 1 puts each line one unit below the one before: Team at 0, Ann at -1, Bob at
		// -2.
		Assert.Equal(new Vector3(0, -2, 0), lines[2].transform.localPosition);
		Assert.Same(credit.transform, lines[2].transform.parent);
		EngineHost.Step();

		MenuManager.Instance.EnableMenu("Else", false, false);
		EngineHost.Step(10);
		// While another menu is open the credits do not scroll.
		Assert.Equal(Vector3.zero, credits.transform.position);

		MenuManager.Instance.EnableMenu("Credits", false);
		EngineHost.Step(14);
		float y = credits.transform.position.y;
		Assert.InRange(y, 2f, 2.6f);
		EngineHost.Step();
		// Alpha fades with height over hidingDistance 3: a first line at y 2.4 gets 1 - 2.4 / 3 =
		// 0.2, and the lower lines are more opaque. y is read one frame before the alpha.
		Assert.Equal(1 - y / 3, lines[0].color.a, 3);
		Assert.True(lines[0].color.a < lines[1].color.a && lines[1].color.a < lines[2].color.a);

		MenuManager.Instance.DisableMenu("Credits", false);
		// Closing the menu resets the scroll to zero at once, and reopening scrolls from the start
		// again.
		Assert.Equal(Vector3.zero, credits.transform.position);
		MenuManager.Instance.EnableMenu("Credits", false);
		EngineHost.Step(15);
		Assert.InRange(credits.transform.position.y, 2f, 2.6f);
	}

	[Fact]
	public void AnimatorTweensMoveScaleRotateAndTint()
	{
		Window window = new GameObject("Window").AddComponent<Window>();
		Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
		a.parent = b.parent = window.transform;
		exSprite sprite = new GameObject("Sprite").AddComponent<exSprite>();
		Mesh mesh = new Mesh();
		Vector3[] vertices = { Vector3.zero, Vector3.one };
		mesh.vertices = vertices;
		b.gameObject.SetActive(false);

		// These coroutines run side by side on the same Window, so each frame advances all of
		// them.
		window.StartCoroutine(Animator.FadeIn(a, 0, 0.3f, Ease.EaseOutQuad));
		window.StartCoroutine(Animator.UseFromUp(a, 0, 0.3f));
		window.StartCoroutine(Animator.ColorChange(sprite, 0, new Color(1, 0, 0, 1), 0.3f));
		window.StartCoroutine(Animator.TweeningWave(mesh, vertices, 0, 0.2f));
		window.StartCoroutine(Animator.OnWindow(new[] { b }, 0, 0.3f));
		EngineHost.Step(6);
		Assert.InRange(a.localScale.x, 0.01f, 0.99f);
		Assert.InRange(a.localPosition.y, 1f, 767f);
		Assert.InRange(sprite.color.g, 0.01f, 0.99f);
		Assert.NotEqual(Vector3.zero, mesh.vertices[0]);
		EngineHost.Step(5);
		Assert.Equal(Vector3.one, a.localScale);
		Assert.Equal(0f, a.localPosition.y);
		// OnWindow leaves an inactive target untouched, so B keeps scale one until it is
		// activated.
		Assert.Equal(Vector3.one, b.localScale);

		// OnWindow waited for B to show before popping it in.
		b.gameObject.SetActive(true);
		EngineHost.Step();
		// Once B is active it restarts at scale 0 and grows back to 1; by then ColorChange has
		// returned the sprite to white.
		Assert.Equal(Vector3.zero, b.localScale);
		EngineHost.Step(12);
		Assert.Equal(Vector3.one, b.localScale);
		Assert.Equal(Color.white, sprite.color);

		window.StartCoroutine(Animator.SizeModifier(a, 0, new Vector3(2, 2, 2), 0.3f));
		window.StartCoroutine(Animator.RotateAnimation(b, 0, 0.2f));
		EngineHost.Step(10);
		Assert.InRange(a.localScale.x, 1.95f, 2f);
		Assert.NotEqual(0f, b.localEulerAngles.z);
		EngineHost.Step(60);
		// SizeModifier ends at 1.05 rather than at its target of 2, and RotateAnimation returns to
		// 0 degrees.
		Assert.Equal(1.05f, a.localScale.x, 3);
		Assert.Equal(0f, b.localEulerAngles.z, 3);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void SlideInTweensEndWhereTheObjectWas()
	{
		Window window = new GameObject("Window").AddComponent<Window>();
		var moves = new System.Func<Transform, System.Collections.IEnumerator>[] {
			t => Animator.UseFromRight(t, 0, 0.1f), t => Animator.UseFromRight(t, 0, 0.1f, Ease.Linear),
			t => Animator.UseFromRight(t, 0.1f), t => Animator.UseFromRight(t, 0.1f, Ease.Linear),
			t => Animator.UseFromLeft(t, 0.1f), t => Animator.UseFromLeft(t, 0.1f, Ease.Linear) };
		// Each object starts at local x 1. After 6 frames every slide-in variant, whatever its
		// delay or ease, has brought it back there, and UseFromUp likewise ends at zero.
		var ts = System.Array.ConvertAll(moves, m =>
		{
			Transform t = new GameObject("M").transform;
			t.localPosition = Vector3.right;
			window.StartCoroutine(m(t));
			return t;
		});
		Transform up = new GameObject("Up").transform;
		window.StartCoroutine(Animator.UseFromUp(up, 0, 0.1f, Ease.Linear));
		EngineHost.Step(6);
		Assert.All(ts, t => Assert.Equal(Vector3.right, t.localPosition));
		Assert.Equal(Vector3.zero, up.localPosition);
	}

	[Fact]
	public void RotateAnimationSwingsBothWaysAndReturns()
	{
		Window window = new GameObject("Window").AddComponent<Window>();
		Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
		window.StartCoroutine(Animator.RotateAnimation(a, 0, 0.1f));
		window.StartCoroutine(Animator.RotateAnimation(b, 0, 0.1f, Ease.EaseInOutSine));
		float min = 0, max = 0;
		for (int i = 0; i < 60; i++)
		{
			EngineHost.Step();
			foreach (float z in new[] { a.localEulerAngles.z, b.localEulerAngles.z })
			{
				// localEulerAngles returns 0 to 360, so (z + 180) % 360 - 180 maps it to
				// -180..180; for example 357 becomes 537 % 360 - 180 = -3.
				min = Mathf.Min(min, (z + 180) % 360 - 180);
				max = Mathf.Max(max, (z + 180) % 360 - 180);
			}
		}
		// Both eases swing to about 3 degrees each way and end at 0.
		Assert.InRange(min, -3.4f, -3f);
		Assert.InRange(max, 3f, 3.4f);
		Assert.Equal(0f, a.localEulerAngles.z, 3);
		Assert.Equal(0f, b.localEulerAngles.z, 3);
	}

	[Fact]
	public void TweeningWaveRestoresTheCallersVertices()
	{
		Window window = new GameObject("Window").AddComponent<Window>();
		Mesh mesh = new Mesh();
		Vector3[] vertices = { Vector3.zero, Vector3.one };
		mesh.vertices = vertices;
		window.StartCoroutine(Animator.TweeningWave(mesh, vertices, 0, 0.1f));
		EngineHost.Step(10);
		// Both the caller's array and the mesh end with the starting vertices.
		Assert.Equal(new[] { Vector3.zero, Vector3.one }, vertices);
		Assert.Equal(vertices, mesh.vertices);
	}
}
