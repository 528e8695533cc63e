using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
	LevelManager level;
	readonly GameManager game;
	readonly Car car;
	readonly Trailer trailer;
	readonly BoxCollider finish;

	public LevelTests()
	{
		var cam = Make<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		car = Make<Car>("Car", null, "Car");
		trailer = Make<Trailer>("Trailer", null, "Trailer");
		game = Make<GameManager>("Game", g => g.carController = car.gameObject.AddComponent<CarController>());
		finish = Make<BoxCollider>("End", f => f.isTrigger = true, "Finish");
		finish.transform.position = new Vector3(0, 0, 50);
	}

	// Fields are set on an inactive object, before Awake, as in a scene.
	static T Make<T>(string name, System.Action<T> setup = null, string tag = null, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		go.transform.parent = parent;
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	static LevelData Data(VehicleType vehicle = VehicleType.Zil131, float window = 4) => new LevelData
	{ Vehicle = vehicle, TimeFor3Stars = 10, TimeFor2Stars = 20, TimeFor1Star = 30, TargetSpeedWindow = window, PrecisionFor1Star = 1 };

	// The level scene after a tap on level 123 ("Marina3_24"): its LevelManager holds the data.
	void Load(GameMode mode = GameMode.Marina1, LevelData data = null)
	{
		PlayerPrefs.SetString(PrefNames.LevelName.ToString(), "Marina3_24");
		GameSettings.Instance.CurrentGameMode = mode;
		GameSettings.Instance.CurrentVehicle = (data ??= Data()).Vehicle;
		level = Make<LevelManager>("Level", l => l.levelData = data);
		EngineHost.Step(2);
	}

	static void Seconds(float s) => EngineHost.Step((int)(s * 30));

	// Only the given vehicle gets the end-zone trigger (the other is switched off meanwhile).
	void Enter(Component vehicle)
	{
		Component other = vehicle == car ? (Component)trailer : car;
		other.gameObject.SetActive(false);
		EngineHost.SendMessageToAll("OnTriggerEnter", finish);
		other.gameObject.SetActive(true);
	}

	static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));

	static bool Pulsing(Component c) => c.GetComponent<iTween>() != null && c.transform.localScale != Vector3.one;

	static void Hit(GameObject what) => EngineHost.SendMessageToAll("OnCollisionEnter", new Collision { gameObject = what });

	[Fact]
	public void LevelRunsFromLoadToFinish()
	{
		var events = new List<string>();
		LevelManager.LevelLoaded += () => events.Add("loaded");
		LevelManager.TimePenaltyApplied += p => events.Add("penalty " + p);
		GameManager.AnimationStarted += () => events.Add("animation");
		GameManager.GameFinished += () => events.Add("finished");
		Load(GameMode.Sandbox, Data(VehicleType.Detroit));
		Assert.Equal(GameMode.Sandbox, LevelManager.Instance.Mode);
		Assert.Equal(123u, level.CurrentLevelUniqueId);
		Seconds(2);
		Assert.InRange(GameManager.elapsedTime, 1.9f, 2.1f);

		Hit(Make<Obstacle>("Cone", o => o.collisionPenalty = 5).gameObject);
		Assert.InRange(GameManager.elapsedTime, 6.9f, 7.1f);
		Enter(car);
		Seconds(1);
		Assert.Equal(new[] { "loaded", "penalty 5" }, events);

		Enter(trailer);
		float end = GameManager.elapsedTime;
		Seconds(2);
		Assert.Equal(new[] { "loaded", "penalty 5", "animation", "finished" }, events);
		Assert.Equal(GameResult.Finished, game.Result);
		Assert.True(NGUIEasyConnect.IsGameFinished);
		Assert.Equal(end, GameManager.elapsedTime);
		NoErrors();
	}

	[Fact]
	public void HudFollowsTheStarTimes()
	{
		Transform Bar(Component parent) => Make<exSprite>("Bar", null, null, parent.transform).transform;
		var steady = Make<ProgressBarSteady>("Steady", p => p.starHighlight = Make<exSprite>("Star", s => s.gameObject.AddComponent<LoopingAnimation>()));
		steady.bar = Bar(steady);
		var bar = Make<ProgressBar>("Progress");
		bar.bar = Bar(bar);
		exSpriteAnimation Star(string n) => Make<exSpriteAnimation>(n, s => s.gameObject.AddComponent<LoopingAnimation>());
		var stars = Make<StarsBar>("Stars", s => { s.elapsedTime = Make<exSpriteFont>("Time"); s.stars = new StarsBar.Stars { threeStars = Star("3"), twoStars = Star("2"), oneStar = Star("1") }; });
		Load();
		Seconds(6.5f);
		Assert.Equal(6.5f / 30 * 0.17f, steady.bar.localScale.x, 2);
		Assert.Equal(6.5f / 10 * 0.17f, bar.bar.localScale.x, 2);
		Assert.Equal("6", stars.elapsedTime.Text);
		Seconds(5);   // past the 3-star time
		Assert.True(steady.starHighlight.gameObject.activeSelf && Pulsing(steady.starHighlight));
		Assert.True(Pulsing(stars.stars.twoStars));
		Assert.False(Pulsing(stars.stars.threeStars) || Pulsing(stars.stars.oneStar));
		Assert.Equal(11.5f / 20 * 0.17f, bar.bar.localScale.x, 2);
		Seconds(3);   // the warning lasts starWarningTime
		Assert.False(Pulsing(steady.starHighlight));

		level.LoadLevel(124, GameMode.Marina1, Data());
		EngineHost.Step();
		Assert.Equal("0", stars.elapsedTime.Text);
		Assert.False(steady.starHighlight.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void FinishIndicatorAndEndGameSlides()
	{
		Glob.LevelData = Data();
		var indicator = Make<FinishGameIndicator>("Indicator", f =>
		{
			f.precisionBar = Make<exSprite>("Precision", null, null, f.transform);
			f.requiredPrecisionIndicator = Make<exSprite>("Required", null, null, f.transform).transform;
		});
		ScreenEdgeAnimation Slide(bool atEnd) => Make<AnimateOffscreenAtEndGame>("Hud", a =>
		{ a.placeOnScreenAtEndGame = atEnd; a.offscreenAnim = a.gameObject.AddComponent<ScreenEdgeAnimation>(); }).offscreenAnim;
		ScreenEdgeAnimation hud = Slide(false), result = Slide(true);
		Assert.Equal(LayerMask.NameToLayer("Interface_01"), indicator.precisionBar.gameObject.layer);
		Load();
		Seconds(1);
		Assert.Equal(new Vector3(2, 1, 1), indicator.precisionBar.transform.localScale);
		Assert.Equal(Vector3.zero, hud.transform.localPosition);
		Assert.Equal(-10, result.transform.localPosition.y, 3);

		game.FinishGame(GameResult.Finished);
		Seconds(1.7f);
		Assert.Equal(Vector3.zero, result.transform.localPosition);
		Assert.Equal(-10, hud.transform.localPosition.y, 3);
		Assert.True((new Vector3(-3.25f, -1.75f, -1) - indicator.transform.position).magnitude < 0.01f);

		level.LoadLevel(1, GameMode.Marina1, Data(window: 0));
		EngineHost.Step();
		Assert.Equal(LayerMask.NameToLayer("GUI"), indicator.precisionBar.gameObject.layer);
		NoErrors();
	}

	[Fact]
	public void ObjectsFollowModeVehicleCameraAndLevel()
	{
		Glob.CurrentCameraType = CameraType.Outside;
		var cab = Make<EnableInCabView>("Cab");
		var forDetroit = Make<EnableObjectForVehicle>("Detroit", e => e.vehicles = new[] { VehicleType.Detroit });
		EngineHost.Step();
		Assert.False(cab.gameObject.activeSelf);
		Glob.ChangeCameraPosition(RelativePosition.Front, CameraType.Cabin);
		Assert.True(cab.gameObject.activeSelf);
		Load(GameMode.Sandbox, Data(VehicleType.Detroit));
		Assert.False(cab.gameObject.activeSelf);
		Assert.True(forDetroit.gameObject.activeSelf);
		level.LoadLevel(2, GameMode.Sandbox, Data(VehicleType.UAZ));
		Assert.False(forDetroit.gameObject.activeSelf);

		Assert.False(Make<DisableObjectInMode>("NotSandbox", d => d.gameMode = new[] { GameMode.Sandbox }).gameObject.activeSelf);
		Assert.True(Make<DisableObjectInMode>("NotMarina", d => d.gameMode = new[] { GameMode.Marina1 }).gameObject.activeSelf);
		Assert.True(Make<ToggleObjectInSandboxMode>("Sandbox", t => t.ActiveInSandbox = true).gameObject.activeSelf);
		Assert.False(Make<ToggleObjectInSandboxMode>("Race", t => t.ActiveInSandbox = false).gameObject.activeSelf);

		level.LoadLevel(123, GameMode.Marina1, Data());
		var name = Make<SetLevelName>("Name", n => n.gameObject.AddComponent<exSpriteFont>());
		EngineHost.Step();
		Assert.Equal("3-24", name.GetComponent<exSpriteFont>().Text);

		exSpriteFont Font() => Make<exSpriteFont>("Field");
		var f = new InfoPanel.InputFields { speed = Font(), steering = Font(), axles = Font(), weight = Font(), lenght = Font() };
		var panel = Make<InfoPanel>("Info", p =>
		{
			p.inputFields = f;
			p.units = new InfoPanel.Units { speed = "km/h", weight = "t", length = "m" };
			p.vehicleInfos = new[] {
				new InfoPanel.VehicleInfo { carType = VehicleType.UAZ, gameMode = GameDifficulty.Kids, speed = 60 },
				new InfoPanel.VehicleInfo { carType = VehicleType.UAZ, gameMode = GameDifficulty.Normal, speed = 90, steering = "4x4", axles = 2, weight = 3, length = 5 } };
		});
		panel.LoadCarInfo(VehicleType.UAZ, GameDifficulty.Normal);
		Assert.Equal(new[] { "90 km/h", "4x4", "2", "3 t", "5 m" }, new[] { f.speed, f.steering, f.axles, f.weight, f.lenght }.Select(x => x.Text));
		NoErrors();
	}

	class Waypoint : WaypointVisual
	{
		public override float Visibility { get; set; }
		public override bool Enabled { get; set; } = true;
	}

	[Fact]
	public void MessagesShowForTheirDurationWithTheirStyle()
	{
		var display = Make<MessageDisplayManager>("Messages", m =>
		{
			m.label = Make<MessageLabel>("Label", l =>
			{
				l.gameObject.AddComponent<exSpriteFont>();
				l.icons = new[] { "None", "Warning", "ThumbsUp" }.Select(n => Make<exSprite>(n, null, null, l.transform).gameObject).ToArray();
			});
			m.messageBubble = Make<MessageBubble>("Bubble", b =>
			{
				b.font = b.gameObject.AddComponent<exSpriteFont>();
				b.border = Make<exSpriteBorder>("Border", null, null, b.transform);
				b.offscreenAnimation = b.gameObject.AddComponent<ScreenEdgeAnimation>();
				b.animation = b.gameObject.AddComponent<LoopingAnimation>();
			});
		});
		Make<MessageManager>("MessageManager");
		Load();
		Assert.Equal(5, display.labels.Length);
		string[] Shown() => display.labels.Select(l => l.GetComponent<exSpriteFont>().Text).Where(t => t != "").ToArray();
		bool Icon(int label, int icon) => display.labels[label].icons[icon].activeSelf;

		level.ApplyTimePenalty(1);
		Assert.Equal(new[] { "Time Penalty: 1Sec." }, Shown());
		Assert.True(Icon(0, 0));
		Seconds(2);
		Assert.Single(Shown());   // shown for its 3 s, not 3 frames
		Seconds(1.5f);
		Assert.Empty(Shown());

		display.DisplayMessage("Well done", new MessageStyle(Color.white, false, MessageIcon.thumbsUp), Vector3.zero, 1);
		Assert.True(Icon(1, 2));
		Seconds(3);   // 3 s before the 3-star time of 10 s
		Assert.Equal(new[] { "Hurry! 3 star time ends soon" }, Shown());
		Assert.True(Icon(2, 1));

		Enter(car);
		Assert.Contains(MiscTexts.levelEndZoneWarning, Shown());
		car.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		Make<Waypoint>("Waypoint").transform.position = new Vector3(0, 0, 5);
		EngineHost.Step(2);
		Assert.Contains("Turn around", Shown());
		Assert.Contains("Missed waypoint", Shown());
		Assert.Equal(4, Shown().Length);   // each shown once, not each frame

		display.messageBubbles[0].DisplayMessage("Park here", 10);
		Seconds(1);
		Assert.Equal("Park here", display.messageBubbles[0].font.Text);
		Assert.True(Pulsing(display.messageBubbles[0]));
		display.HideBubble(0);
		Seconds(1);
		Assert.Equal(-10, display.messageBubbles[0].transform.localPosition.y, 3);
		Assert.False(Pulsing(display.messageBubbles[0]));

		game.FinishGame(GameResult.Finished);
		Seconds(1.5f);
		Assert.Empty(Shown());
		NoErrors();
	}

	static void Tap(Component button)
	{
		Vector2 at = Camera.main.WorldToScreenPoint(button.transform.position);
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended }) { Input.SetTouches(new Touch(0, at, phase)); EngineHost.Step(); }
		Input.SetTouches();
	}

	CrashHandling Crash()
	{
		Button MakeButton(float x) => Make<Button>("Button", b => { b.gameObject.AddComponent<BoxCollider>(); b.transform.position = new Vector3(x, 0, 0); });
		wall = new GameObject("Wall");
		var crash = Make<CrashHandling>("Crash", c => { c.skipButton = MakeButton(-3); c.buyButton = MakeButton(3); });
		Load();
		return crash;
	}

	GameObject wall;

	[Fact]
	public void CrashStopsTheGameAndOffersSkipOrBuy()
	{
		var crash = Crash();
		Seconds(2);
		Assert.False(crash.buyButton.gameObject.activeSelf);
		Hit(wall);
		Assert.Equal(0, Time.timeScale);
		Assert.True(crash.skipButton.gameObject.activeSelf && crash.buyButton.gameObject.activeSelf);
		float stopped = GameManager.elapsedTime;
		Tap(crash.buyButton);   // unpaid: nothing granted, still stopped
		Seconds(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(stopped, GameManager.elapsedTime);

		crash.MessageAnotherGo();
		Assert.Equal(1, Time.timeScale);
		Assert.False(crash.buyButton.gameObject.activeSelf);
		Seconds(0.5f);
		Hit(wall);              // in the grace period: ignored
		Assert.Equal(1, Time.timeScale);
		Seconds(0.6f);
		Hit(wall);
		Assert.Equal(0, Time.timeScale);

		Tap(crash.skipButton);
		Seconds(1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(crash.skipButton.gameObject.activeSelf);
		Assert.Equal(GameResult.Crashed, game.Result);
		NoErrors();
	}

	[Fact]
	public void BoughtCrashBlocksLetThePlayerGoOn()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		string custom = System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/custom").FullName;
		System.IO.File.Copy(Resources.Folder + "/custom/libraries.xml", custom + "/libraries.xml");
		SdkStandIn.Reset();
		StoreKitBinding.Reset();
		StoreKitBinding.SetPaid("Crash5__blockes", true);
		new GameObject("Starter").AddComponent<Starter>();
		var crash = Crash();
		EngineHost.Step(3);
		Hit(wall);
		Tap(crash.buyButton);
		EngineHost.Step(3);
		EtceteraBinding.Answer("OK");
		for (int i = 0; i < 5; i++)   // the block used now, then the 4 left of the pack
		{
			Assert.Equal(1, Time.timeScale);
			Seconds(1.1f);
			Hit(wall);
		}
		Assert.Equal(0, Time.timeScale);
		StoreKitBinding.Reset();
		NoErrors();
	}

	[Fact]
	public void RequiredPrecisionIndicatorTurnsNinetyDegrees()
	{
		Glob.LevelData = Data();
		var indicator = Make<FinishGameIndicator>("Indicator", f =>
		{
			f.precisionBar = Make<exSprite>("Precision", null, null, f.transform);
			f.requiredPrecisionIndicator = Make<exSprite>("Required", null, null, f.transform).transform;
		});
		Load();
		Assert.Equal(90, indicator.requiredPrecisionIndicator.localEulerAngles.z, 1);
	}

	[Fact]
	public void ProgressBarStopsAtTheLastStarTime()
	{
		var bar = Make<ProgressBar>("Progress");
		bar.bar = Make<exSprite>("Bar", null, null, bar.transform).transform;
		Load();
		Seconds(31);
		for (int i = 0; i < 3; i++, EngineHost.Step())
			Assert.Equal(2, Field(typeof(ProgressBar), "starIndex", bar));   // not wrapping round every frame
		Assert.Equal(Vector3.zero, bar.bar.localScale);
		NoErrors();
	}

	[Fact]
	public void UnloadedHudPartsLeaveTheLevelEvents()
	{
		Glob.LevelData = Data();
		var parts = new Component[] { Make<MessageManager>("MessageManager"),
			Make<ProgressBarSteady>("Steady", p => p.starHighlight = Make<exSprite>("Star", s => s.gameObject.AddComponent<LoopingAnimation>())),
			Make<FinishGameIndicator>("Indicator", f => { f.precisionBar = Make<exSprite>("Bar"); f.requiredPrecisionIndicator = f.transform; }) };
		EngineHost.Step();
		Application.LoadLevel("Menu");
		foreach (var e in new[] { (typeof(LevelManager), "LevelLoaded"), (typeof(LevelManager), "TimePenaltyApplied"), (typeof(GameManager), "GameFinished") })
		{
			var d = (System.Delegate)Field(e.Item1, e.Item2);
			Assert.Empty(parts.Intersect(d?.GetInvocationList().Select(x => x.Target as Component) ?? new Component[0]));
		}
	}
}
