using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelStartTests : EngineTest
{
	// Fields are set on an inactive object, before Awake, as in a scene.
	static T Make<T>(string name, Action<T> setup = null, string tag = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		go.SetActive(true);
		return c;
	}

	static Camera Cam() => Make<Camera>("Camera", c => c.transform.position = new Vector3(0, 0, -10), "MainCamera");

	static GameObject[] Objs(int n) => Enumerable.Range(0, n).Select(i => new GameObject("o" + i)).ToArray();

	static void Tap(Component button)
	{
		Vector2 at = Camera.main.WorldToScreenPoint(button.transform.position);
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended }) { Input.SetTouches(new Touch(0, at, phase)); EngineHost.Step(); }
		Input.SetTouches();
	}

	static void Seconds(float s) => EngineHost.Step((int)(s * 30));

	static void NoErrors() => Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));

	// The level scene: its LevelManager (holding the level's data) and the run's objects.
	static GameManager Scene()
	{
		Make<LevelManager>("Level", l => l.levelData = new LevelData { TimeFor3Stars = 10, TimeFor2Stars = 20, TimeFor1Star = 30, TargetSpeedWindow = 6, PrecisionFor1Star = 1 });
		Make<Car>("Car", null, "Car");
		Make<Trailer>("Trailer", null, "Trailer");
		return Make<GameManager>("Game");
	}

	[Fact]
	public void TappedLevelStartsInItsSceneWithTheHud()
	{
		Cam();
		GameSettings.Instance.CurrentVehicle = VehicleType.Detroit;
		var button = Make<LevelButton>("Level8", b =>
		{
			b.gameObject.AddComponent<BoxCollider>();
			b.stateParent = Objs(3); b.stars = Objs(3); b.icons = new LevelButton.CarIcon[0];
			b.levelNumber = Make<exSpriteFont>("N"); b.levelScore = Make<exSpriteFont>("S");
		});
		button.LevelName = "Marina1_8";
		button.State = LevelState.Unlocked;
		Tap(button);
		EngineHost.Step(5);
		Assert.Equal("Marina1_8", Application.loadedLevelName);

		Scene();
		var name = Make<SetLevelName>("Name", n => n.gameObject.AddComponent<exSpriteFont>());
		var bar = Make<ProgressBar>("Progress", p => p.bar = new GameObject("Bar").transform);
		exSpriteAnimation Star() => Make<exSpriteAnimation>("Star", s => s.gameObject.AddComponent<LoopingAnimation>());
		var stars = Make<StarsBar>("Stars", s => { s.elapsedTime = Make<exSpriteFont>("Time"); s.stars = new StarsBar.Stars { threeStars = Star(), twoStars = Star(), oneStar = Star() }; });
		var indicator = Make<FinishGameIndicator>("Indicator", f => { f.precisionBar = Make<exSprite>("Precision"); f.requiredPrecisionIndicator = new GameObject("Required").transform; });
		Seconds(5);
		Assert.Equal("1-8", name.GetComponent<exSpriteFont>().Text);
		Assert.Equal(VehicleType.Detroit, Glob.LevelData.Vehicle);
		Assert.InRange(bar.bar.localScale.x, 0.08f, 0.09f);   // 5 s of the 3-star time's 10
		Assert.Equal(3, indicator.precisionBar.transform.localScale.x);
		Seconds(6);   // past the 3-star time: the 2-star icon pulses
		Assert.NotEqual(Vector3.one, stars.stars.twoStars.transform.localScale);
		NoErrors();
	}

	[Fact]
	public void PenaltyAfterTheFinishLeavesTheTime()
	{
		GameManager game = Scene();
		var finish = Make<BoxCollider>("End", f => f.isTrigger = true, "Finish");
		Seconds(2);
		EngineHost.SendMessageToAll("OnTriggerEnter", finish);   // car and trailer in the end zone
		Assert.Equal(GameResult.Finished, game.Result);
		float end = GameManager.elapsedTime;
		EngineHost.SendMessageToAll("OnCollisionEnter", new Collision { gameObject = Make<Obstacle>("Cone", o => o.collisionPenalty = 4).gameObject });
		Seconds(1);
		Assert.Equal(end, GameManager.elapsedTime);
		NoErrors();
	}

	[Fact]
	public void CameraButtonSwitchesTheCabView()
	{
		Cam();
		var cab = Make<EnableInCabView>("Cab");
		var button = Make<CameraPositionButton>("Cabin", b =>
		{
			b.gameObject.AddComponent<BoxCollider>();
			b.states = Objs(2);
			b.cameraType = CameraType.Cabin;
			b.cameraPosition = RelativePosition.Front;
		});
		EngineHost.Step();
		Assert.False(cab.gameObject.activeSelf);
		Tap(button);
		Assert.Equal(CameraType.Cabin, Glob.CurrentCameraType);
		Assert.True(cab.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void BubblesGetReadyWhenTheServerHoldsEveryIcon()
	{
		string res = Path.Combine(dataPath, "Resources"), server = Path.Combine(dataPath, "server", "icons");
		Directory.CreateDirectory(Path.Combine(res, "BubbleIcons"));
		Directory.CreateDirectory(server);
		foreach (string icon in new[] { "BubbleIcons/default_1.png", "BubbleIcons/default_2.png" })
			File.Copy(Path.Combine(Resources.Folder, icon), Path.Combine(res, icon));
		File.WriteAllText(Path.Combine(res, "AdSettings.xml"), "<AdSettings><Interstitial_CommonInteractive index=\"0\" count=\"1\"/>"
			+ "<BubbleSettings ftpUrl=\"" + new Uri(Path.GetDirectoryName(server)).AbsoluteUri + "/\" iconsFolderName=\"icons\" minutesBetweenUpdates=\"0:0min\"></BubbleSettings>"
			+ "<Bubbles tags=\"a.b\" minIconsCount=\"2\"/></AdSettings>");
		Resources.Folder = res;
		Directory.CreateDirectory(Path.Combine(dataPath, "Bubbles"));
		using (ZipArchive zip = ZipFile.Open(Path.Combine(dataPath, "Bubbles", "ZalsaliaMarketIcons.zip"), ZipArchiveMode.Create))
			for (int i = 0; i < 2; i++)   // two games, and the server holds both icons
			{
				using (Stream s = zip.CreateEntry("game" + i + ".png").Open()) s.Write(new Texture2D(16, 16).EncodeToPNG());
				File.WriteAllBytes(Path.Combine(server, i + ".png"), new Texture2D(16, 16).EncodeToPNG());
			}

		var manager = new GameObject("[InteractiveAdsManager]").AddComponent<InteractiveAdsManager>();
		var child = new GameObject("Bubbles");
		child.transform.parent = manager.transform;
		child.AddComponent<BubblesManager>().bubbleCamera = Cam();
		IABubbles ad = child.AddComponent<IABubbles>();
		new GameObject("ChartBoost").AddComponent<IOSChartBoostProvider>().Initialize(new[] { "app", "signature" });
		new GameObject("Starter").AddComponent<Starter>();
		EngineHost.Step(10);
		PluginManager.ShowInteractiveAd();
		Assert.True(ad.InProgress);
		NoErrors();
	}
}
