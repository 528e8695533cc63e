/*
 * Exercises the in-game touch and tilt controls end to end: each test builds a small scene from
 * components, feeds a scripted touch or acceleration, advances the engine host by whole frames,
 * and checks the shared steer axis, control values and transforms. Make, Finger, Steer and Level
 * are the helpers every test goes through, and the touch positions are given in world units and
 * converted to screen points through the main camera. Each test ends with NoErrors, so any logged
 * error fails it even when the asserted values match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlsTests : EngineTest
{
	/// <summary>
	/// The main camera: Finger converts world points through Camera.main, so this camera must stay
	/// tagged MainCamera and at z -10, looking at the z 0 plane where the controls sit.
	/// </summary>
	readonly Camera cam;

	public ControlsTests()
	{
		cam = Make<Camera>("Camera", c => c.tag = "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		// The steer axis, the finished flag and the chosen controls are static, so they are reset
		// here to keep one test's leftovers from leaking into the next.
		InputManager.Instance.SetAxis("steer", 0);
		NGUIEasyConnect.IsGameFinished = false;
		NGUIEasyConnect.currentLevelOptions.CurrentControlls = 0;
	}

	// Components are added to an inactive object so their fields are set before Awake, as in a scene.
	static T Make<T>(string name, System.Action<T> setup = null, float x = 0, float y = 0, params System.Type[] with) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, 0);
		// Extra component types go on before T, so T's own setup code already finds them on the
		// object.
		foreach (var t in with) go.AddComponent(t);
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// The component set the touch-driven controls are built with in these tests.
	/// </summary>
	static readonly System.Type[] Touchable = { typeof(BoxCollider), typeof(ObserverCollider), typeof(exSprite) };

	static void Finger(float x, float y, TouchPhase phase, int frames = 1)
	{
		// Touch id 0 at the screen point under the world position (x, y) on the z 0 plane, held in
		// the given phase while the host advances the given number of frames.
		Input.SetTouches(new Touch(0, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), phase));
		EngineHost.Step(frames);
	}

	static float Steer => InputManager.Value(MyInput.steer);

	/// <summary>
	/// Fails the test if any log line from the host begins with "Error".
	/// </summary>
	static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));

	// A level scene: level and game managers, car (with its controller) and trailer.
	static (LevelManager, GameManager) Level()
	{
		var car = Make<Car>("Car", c => c.tag = "Car");
		Make<Trailer>("Trailer", t => t.tag = "Trailer");
		// The car controller sits on the car itself; endAnimationDuration 0 makes FinishGame take
		// effect without waiting out an end animation.
		var game = Make<GameManager>("Game", g => { g.carController = car.gameObject.AddComponent<CarController>(); g.endAnimationDuration = 0; });
		return (Make<LevelManager>("Level"), game);
	}

	[Fact]
	public void HoldButtonsSteerTowardsFullLockAndBack()
	{
		// Left and right buttons 6 units apart, each with only a BoxCollider to take the touch.
		var left = Make<HoldButton>("Left", null, -3, 0, typeof(BoxCollider));
		var right = Make<HoldButton>("Right", null, 3, 0, typeof(BoxCollider));
		Make<ButtonSteer>("Steer", s => { s.name = "steer"; s.buttons = new ButtonSteer.Buttons { buttonLeft = left, buttonRight = right }; });
		EngineHost.Step();

		Finger(-3, 0, TouchPhase.Began, 8);
		// At the stated 2 per second, a value near -0.5 means these 8 frames add up to about a
		// quarter of a second.
		Assert.InRange(Steer, -0.55f, -0.45f);   // 2 per second
		EngineHost.Step(10);
		// Ten more frames push past -1, where the value stays: full lock.
		Assert.Equal(-1f, Steer);
		Finger(-3, 0, TouchPhase.Ended, 16);
		// Released, the value returns all the way to 0 within 16 frames.
		Assert.Equal(0f, Steer);
		Finger(3, 0, TouchPhase.Began, 16);
		// The right button drives the same axis the other way, to +1.
		Assert.Equal(1f, Steer);
		NoErrors();
	}

	[Fact]
	public void DraggedWheelSteersAndSpringsBackOnRelease()
	{
		// The 4 by 4 collider spans -2..2 on both axes, so both touch points, 1.5 from the centre,
		// land on the wheel.
		var wheel = Make<SteeringWheelGUI>("Wheel", w => { w.name = "steer"; w.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1); }, 0, 0, Touchable);
		EngineHost.Step();

		Finger(0, 1.5f, TouchPhase.Began);
		// Dragging from (0, 1.5) above the centre to (-1.5, 0) on its left sweeps 90 degrees
		// around the wheel centre.
		Finger(-1.5f, 0, TouchPhase.Moved, 2);   // a quarter turn on the left side
		// The pinned values agree with each other: 57.3 / 360 is about 0.159, so the steer value
		// is the wheel's rotation as a fraction of a full turn, negative on the left side.
		Assert.Equal(-0.159f, Steer, 3);
		Assert.Equal(Quaternion.AngleAxis(57.3f, Vector3.forward), wheel.transform.localRotation);
		Finger(-1.5f, 0, TouchPhase.Ended, 8);   // 0.2 s spring
		Assert.Equal(0f, Steer);
		Assert.Equal(Quaternion.identity, wheel.transform.localRotation);
		NoErrors();
	}

	[Fact]
	public void TiltSteersSmoothlyAndKeepsTheLastReadingWithoutASensor()
	{
		// No indicator link is set here; the indicator is expected to follow the steer axis that
		// this accelerometer control, named "steer", writes.
		Make<SteeringAccelerometer>("Tilt", s => s.name = "steer");
		var indicator = Make<SteeringIndicator>("Indicator", i => i.maxRotation = 30);

		Input.acceleration = new Vector3(-0.25f, 0, -1);
		EngineHost.Step();
		// After one frame the value is only part of the way to its target.
		Assert.InRange(Steer, 0.1f, 0.2f);      // eased in
		EngineHost.Step(30);
		Assert.Equal(0.5f, Steer, 2);
		// With maxRotation 30, a steer of 0.5 puts the indicator at -11.25 degrees about the x
		// axis.
		Assert.Equal(Quaternion.AngleAxis(-11.25f, Vector3.right), indicator.transform.localRotation);

		// A zero vector counts as no reading, and the last value is kept rather than falling back
		// to 0.
		Input.acceleration = Vector3.zero;       // no reading
		EngineHost.Step(10);
		Assert.Equal(0.5f, Steer, 2);

		Input.acceleration = new Vector3(1, 0, 0);
		EngineHost.Step(40);
		// A full tilt of x 1 drives steer negative, and it stops at -1; the indicator then sits at
		// its full maxRotation of 30.
		Assert.Equal(-1f, Steer, 2);             // clamped
		Assert.Equal(Quaternion.AngleAxis(30, Vector3.right), indicator.transform.localRotation);
		NoErrors();
	}

	[Fact]
	public void SeamlessGroupSlidesOneTouchFromPedalToPedal()
	{
		Pedal gas = null, brake = null;
		// Two pedals, gas at x -1 and brake at x 1, both inside the group's 4-wide collider.
		foreach (var (name, x) in new[] { ("gas", -1f), ("brake", 1f) })
		{
			var p = Make<Pedal>(name, q => q.name = name, x, 0, Touchable);
			// Moved to z 1, one unit further from the camera than the group at z 0.
			p.transform.position = new Vector3(x, 0, 1);   // behind the group
			if (gas == null) gas = p; else brake = p;
		}
		Make<SeamlessControllGroup>("Group", g =>
		{
			g.controlls = new[] { gas, brake };
			g.GetComponent<BoxCollider>().size = new Vector3(4, 2, 1);
			var corner = g.GetComponent<CorneredElement>();
			// Both axes of the CorneredElement are turned off for the group.
			corner.axisX = corner.axisY = false;
		}, 0, 0, typeof(BoxCollider), typeof(CorneredElement));
		EngineHost.Step();

		Finger(-1, 0, TouchPhase.Began, 10);
		Assert.True(gas.Value > 0.9f);
		// The gas pedal's y scale shows its value.
		Assert.Equal(gas.Value, gas.transform.localScale.y);
		Assert.Equal(0f, brake.Value);

		float held = gas.Value;
		// Sliding the same touch from the gas area to the brake area; the gas pedal handles this
		// frame before the group's dispatcher moves the touch on.
		Finger(1, 0, TouchPhase.Moved, 2);       // the gas pedal updates before the dispatcher
		// Over the two frames gas falls by 3.5/30 from its held value rather than dropping to 0 at
		// once.
		Assert.Equal(held - 3.5f / 30, gas.Value, 3);   // released without a drop: it only eases back
		EngineHost.Step(10);
		// Ten more frames bring gas to 0 while brake, now holding the touch, rises above 0.9.
		Assert.Equal(0f, gas.Value, 3);
		Assert.True(brake.Value > 0.9f);

		Finger(1, 0, TouchPhase.Ended, 10);
		Assert.Equal(0f, brake.Value, 3);
		NoErrors();
	}

	[Fact]
	public void PulledGearStickShiftsAndTheIndicatorFollowsStickAndCar()
	{
		cam.orthographicSize = 384;              // one unit per pixel
		var (level, game) = Level();
		// A background 100 high centred at y 50 spans y 0..100 in the one-unit-per-pixel view.
		var bg = Make<exSprite>("Background", s => s.Height = 100, 0, 50);
		// N and R are the indicator's gear state objects; the one matching the current gear is
		// expected to be the only active one.
		var states = new[] { new GameObject("N"), new GameObject("R") };
		var stick = Make<GearStick>("Stick", g =>
		{
			g.GetComponent<BoxCollider>().size = new Vector3(30, 30, 1);
			g.stickModel = g.GetComponent<exSprite>();
			g.stickModel.Height = 30;
			g.backgroundModel = bg;
			g.maxState = 1;
			g.allowRotateState = true;
		}, 0, 0, Touchable);
		Make<GearIndicator>("Indicator", i => { i.gearStick = stick; i.useGameObjects = true; i.states = states; });
		// The level has to be loaded before the indicator shows the gear state.
		level.LoadLevel(1, GameMode.Marina1, new LevelData());
		EngineHost.Step(2);
		// The stick rests at y 25 with its collider 30 high.
		Assert.Equal(25f, stick.transform.position.y);   // at rest
		Assert.Equal(new[] { true, false }, states.Select(s => s.activeSelf));

		Finger(0, 25, TouchPhase.Began);
		Finger(0, 40, TouchPhase.Moved);
		// A pull to y 40 is released without changing the gear, and the stick returns to rest.
		Finger(0, 40, TouchPhase.Ended);         // not pulled far enough
		Assert.Equal((0, 25f), (stick.State, stick.transform.position.y));

		Finger(0, 25, TouchPhase.Began);
		Finger(0, 60, TouchPhase.Moved);
		// While held, the stick follows the finger to y 60.
		Assert.Equal(60f, stick.transform.position.y);
		Finger(0, 60, TouchPhase.Ended);
		// A pull to 60 moves the gear to state 1, and on release the stick goes back to y 25.
		Assert.Equal((1, 25f), (stick.State, stick.transform.position.y));
		Assert.Equal(new[] { false, true }, states.Select(s => s.activeSelf));

		// The indicator also follows the car controller's gear: setting it to 1 and back to 0
		// shows N again.
		game.carController.CurrentGear.Value = 1;
		game.carController.CurrentGear.Value = 0;
		Assert.Equal(new[] { true, false }, states.Select(s => s.activeSelf));

		// The game ends with the stick held half way: re-enabled, it is back at rest and takes no touches.
		Finger(0, 25, TouchPhase.Began);
		Finger(0, 40, TouchPhase.Moved);
		game.FinishGame(GameResult.Finished);
		stick.gameObject.SetActive(false);
		stick.gameObject.SetActive(true);
		// After the game ends mid-pull, the stick is back at rest and its collider is turned off,
		// so it takes no touches.
		Assert.Equal((25f, false), (stick.transform.position.y, stick.collider.enabled));
		NoErrors();
	}

	[Fact]
	public void OptionsShowExactlyOneLayoutOfTheLevelSetup()
	{
		var (level, game) = Level();
		GameObject Layout(string name) => new GameObject(name);
		// A layout of setup 0; it is never expected to be shown, since setup 1 is chosen below.
		var other = new SteeringOptionsManager.SteeringType { left = Layout("other L"), right = Layout("other R") };
		// The right-hand wheel is a real steering control, so the game-end behaviour can be
		// checked on it.
		var wheel = Make<SteeringWheelGUI>("Wheel R", w => { w.name = "steer"; w.maximumAngle = 180; }, 0, 0, Touchable);
		var types = new[]
		{
			new SteeringOptionsManager.SteeringType { left = Layout("wheel L"), right = wheel.gameObject },
			new SteeringOptionsManager.SteeringType { left = Layout("buttons L"), right = Layout("buttons R") },
		};
		// Every layout object of both setups, so Shown lists exactly the active ones by name.
		var all = new[] { other.left, other.right, types[0].left, types[0].right, types[1].left, types[1].right };
		string Shown() => string.Join(",", all.Where(g => g.activeSelf).Select(g => g.name));

		// Set before the manager is made, so its startup already sees setup 1 as the chosen
		// controls.
		NGUIEasyConnect.currentLevelOptions.CurrentControlls = (SteeringSetupName)1;
		var options = Make<SteeringOptionsManager>("Options", o => o.steeringSetups = new[]
		{
			new SteeringOptionsManager.SteeringSetup { setupName = 0, steeringTypes = new[] { other } },
			new SteeringOptionsManager.SteeringSetup { setupName = (SteeringSetupName)1, defaultHand = SteeringHand.leftHand, steeringTypes = types },
		});
		// Setup 1 with its default left hand and type 0 shows only the left wheel layout.
		Assert.Equal("wheel L", Shown());        // the setup's defaults

		options.SetSteeringHand(SteeringHand.rightHand);
		Assert.Equal("Wheel R", Shown());
		options.SetSteeringType(1);
		// Changing the type keeps the right hand chosen: type 1 then shows the right buttons
		// layout.
		Assert.Equal("buttons R", Shown());
		options.SetSteeringType(0);
		Assert.Equal("Wheel R", Shown());

		wheel.gameObject.SetActive(false);
		level.LoadLevel(1, GameMode.Marina1, new LevelData());
		// Loading a level shows the chosen layout again even though it was turned off by hand.
		Assert.Equal("Wheel R", Shown());        // shown again on level load

		EngineHost.Step();
		game.FinishGame(GameResult.Finished);
		EngineHost.Step(2);                      // turned away from the right hand
		// With maximumAngle 180, the right-hand wheel ends up turned -90 degrees about the z axis
		// two frames after the game finishes.
		Assert.Equal(Quaternion.AngleAxis(-90, Vector3.forward), wheel.transform.localRotation);
		NoErrors();
	}

	[Fact]
	public void PedalTakesTouchesAgainAfterItsRelease()
	{
		var pedal = Make<Pedal>("Gas", p => p.name = "gas", 0, 0, Touchable);
		EngineHost.Step();
		Finger(0, 0, TouchPhase.Began, 10);
		// 15 frames after the release the pedal is fully back to 0.
		Finger(0, 0, TouchPhase.Ended, 15);
		Assert.Equal(0f, pedal.Value);
		Finger(0, 0, TouchPhase.Began, 10);
		// The second press on the same pedal is taken and drives it above 0.9 again.
		Assert.True(pedal.Value > 0.9f);
		NoErrors();
	}

	[Fact]
	public void GearStickAtTheTopHasAnAngleAndDestroyedControlsLeaveTheLevelEvent()
	{
		cam.orthographicSize = 384;
		var bg = Make<exSprite>("Background", s => s.Height = 100, 0, 50);
		var stick = Make<GearStick>("Stick", g =>
		{
			g.GetComponent<BoxCollider>().size = new Vector3(30, 30, 1);
			g.stickModel = g.GetComponent<exSprite>();
			g.stickModel.Height = 30;
			g.backgroundModel = bg;
		}, 0, 0, Touchable);
		// An empty vehicles list; the object exists here only so its destruction can be checked
		// together with the stick's.
		var shown = Make<EnableObjectForVehicle>("Shown", e => e.vehicles = new VehicleType[0]);
		EngineHost.Step();
		Finger(0, 25, TouchPhase.Began);
		// Pulling to y 100 reaches the top edge of the background, which spans y 0..100.
		Finger(0, 100, TouchPhase.Moved);        // the top of the background
		Assert.False(float.IsNaN((float)Field(typeof(GearStick), "currState", stick)));

		Object.Destroy(stick.gameObject);
		Object.Destroy(shown.gameObject);
		EngineHost.Step();
		// Once both objects are destroyed, LevelManager's LevelLoaded holds null, so neither is
		// left attached to the level event.
		Assert.Null(Field(typeof(LevelManager), "LevelLoaded"));
		NoErrors();
	}
}
