using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using LoadLevelBackup;
using Xunit;

public class SceneryTests : GameTest {
	static GameObject Go(string n, params System.Type[] t) { return Scenes.Go(n, null, t); }
	static GameObject Button(string n, float x, float y, params System.Type[] t) { return Scenes.Button(n, null, x, y, t); }
	static void Tap(GameObject b) { Scenes.Click(b.guiTexture); }
	/// <summary>
	/// Mouse down just inside the button's lower-left corner for s seconds, then release and one
	/// more frame.
	/// </summary>
	static void Hold(string b, float s) {
		Rect r = Find(b).guiTexture.GetScreenRect();
		Input.MouseDown(r.x + 9, r.y + 9); Host.Run(s); Input.MouseUp(); Host.Frame();
	}
	/// <summary>
	/// The camera objects that can be found, in a fixed order, comma-joined.
	/// </summary>
	static string CamerasOn() { return string.Join(",", new[] { "Main Camera", "Camera Top", "Camera First", "Camera Back", "CameraSecurity" }.Where(n => Find(n))); }
	static float Yaw(string n) { return Find(n).transform.eulerAngles.y; }

	/// <summary>
	/// Camera Top looks straight down; L turns one way by default and R is set to derecha.
	/// </summary>
	static Transform Cams(bool security) {
		PlayLevel();
		Transform top = Go("Camera Top").transform;
		top.rotation = Quaternion.Euler(90, 0, 0);
		Go("Camera First"); Go("Camera Back");
		if (security) Go("CameraSecurity");
		Button("CameraChange", .1f, .7f, typeof(CameraChangeButton));
		Button("L", .3f, .7f, typeof(CameraControl));
		Button("R", .5f, .7f, typeof(CameraControl)).GetComponent<CameraControl>().direction = Directions.derecha;
		Host.Frame();
		return top;
	}

	static float Follow() {
		// Horizontal distance from the main camera to its target, y ignored.
		Vector3 p = Find("Main Camera").transform.position - Find("TargetCamera").transform.position;
		return new Vector3(p.x, 0, p.z).magnitude;
	}

	[Fact]
	public void CamerasCycleTurnAndFollowNearOrFar() {
		Cams(false);
		Go("Far", typeof(CameraFar)).transform.position = new Vector3(10, 0, 0);
		Go("Rot", typeof(RotateCamera));
		Assert.Equal("Main Camera", CamerasOn());
		// Holding L for 0.5 s turns TargetCamera to yaw 30 and the far camera to 270.
		Hold("L", .5f);
		Assert.Equal(30, Yaw("TargetCamera"), .5);
		Assert.Equal(270, Yaw("Far"), .5);
		// RotateCamera turns 90 degrees a second: Q for 0.5 s gives 45, then E for 1 s gives 45 -
		// 90, i.e. 315.
		Input.KeyDown(KeyCode.Q); Host.Run(.5f); Input.KeyUp(KeyCode.Q);
		Assert.Equal(45, Yaw("Rot"), .5);
		Input.KeyDown(KeyCode.E); Host.Run(1); Input.KeyUp(KeyCode.E);
		Assert.Equal(315, Yaw("Rot"), .5);
		// The main camera follows at 13 with no trailer and at 15 once hitched.
		Assert.Equal(13, Follow(), .1);
		Find("EngancheCamion").SendMessage("OnTriggerStay", Find("EngancheAcoplado").GetComponent<BoxCollider>());
		Host.Frame();
		Click("BotonEnganche");
		Host.Run(1);
		Assert.Equal(15, Follow(), .1);
		// CameraChange cycles Main, Top, First with Back together, then Main again.
		foreach (string v in new[] { "Camera Top", "Camera First,Camera Back", "Main Camera" }) {
			Click("CameraChange");
			Assert.Equal(v, CamerasOn());
		}
	}

	[Fact]
	public void CamerasCycleWithSecurityAndSideButtonsByView() {
		Transform top = Cams(true);
		// With a security camera it comes right after Main, before Top.
		foreach (string v in new[] { "CameraSecurity", "Camera Top" }) {
			Click("CameraChange");
			Assert.Equal(v, CamerasOn());
		}
		// In the top view the side buttons move Camera Top up and down; in the first and back view
		// they change nothing; in the main view R turns the target the other way, to 330.
		Hold("L", .5f);
		Assert.Equal(40, top.position.y, .5);
		Hold("R", 1);
		Assert.Equal(15, top.position.y, .5);
		Click("CameraChange");
		Hold("L", .5f);
		Assert.Equal(15, top.position.y, .5);
		Assert.Equal(0, Yaw("TargetCamera"), .1);
		Click("CameraChange");
		Hold("R", .5f);
		Assert.Equal(330, Yaw("TargetCamera"), .5);
	}

	[Fact]
	public void LightButtonTogglesLightAndTexture() {
		Go("Luz");
		GameObject b = Button("BotonLuz", .1f, .1f, typeof(BotonLuz));
		Host.Frame();
		// The light object is hidden on the first frame, and each tap toggles it along with the On
		// and Off textures.
		Assert.Null(Find("Luz"));
		foreach (string s in new[] { "On", "Off" }) {
			Tap(b);
			Assert.Equal("BotonLuz" + s, b.guiTexture.texture.name);
			Assert.Equal(s == "On", Find("Luz") != null);
		}
	}

	static AdManager Ads(string answer) {
		Host.Load("main_menu");
		GameManager.levelToLoad = "level_1";
		// The ad query answers with the given string; the image comes from a separate served
		// entry.
		WWW.served["http://www.adserver.example/games/ptdeluxe/adv/index.php?game_id=7&platform=android&get_ad=y"] = answer;
		WWW.served["img"] = new Texture2D { name = "AdImg" };
		GameObject m = Go("AdManager", typeof(GUITexture), typeof(AdManager), typeof(UnityAdsTest));
		var a = m.GetComponent<AdManager>();
		a.gameId = "7";
		a.unityAdsTest = m.GetComponent<UnityAdsTest>();
		Button("AdSkipButton", .8f, .8f, typeof(AdSkipButton));
		Button("Dl", .1f, .8f, typeof(AdDownloadButton));
		// Two frames give the manager time to fetch its answer and image.
		Host.Frame(); Host.Frame();
		return a;
	}

	// Level loads as the game makes them, through the loading scene.
	static void LoadLevels(int n) {
		// Two frames per load let the loading scene move on.
		for (; n > 0; n--) { Host.Load("loading"); Host.Frame(); Host.Frame(); }
	}

	[Fact]
	public void FullScreenAdShowsSkipsAndOpensLinks() {
		// With an image answer the full-screen ad shows on the third load, pausing the game at
		// time scale 0; the download button and the ad image both open the answer's link, and skip
		// closes it all.
		AdManager a = Ads("fija@img@http://game");
		LoadLevels(3);
		Assert.True(a.guiTexture.enabled && d.pause && Find("AdSkipButton"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("AdImg", a.guiTexture.texture.name);
		Click("Dl");
		Assert.Equal("http://game", Application.openedURL);
		Application.openedURL = null;
		Scenes.Click(a.guiTexture);
		Assert.Equal("http://game", Application.openedURL);
		Application.openedURL = null;
		Click("AdSkipButton");
		Assert.Null(Application.openedURL);
		Assert.False(a.guiTexture.enabled || d.pause || Find("AdSkipButton"));
		Assert.Equal(1, Time.timeScale);
		// This button opens its link on a tap, but neither a held mouse nor a stationary touch
		// opens it again.
		Tap(Button("Lift", .1f, .1f, typeof(AppLiftAdvertiseButton)));
		Assert.StartsWith("http://hitfox.go2cloud.org/", Application.openedURL);
		Rect r = Find("Lift").guiTexture.GetScreenRect();
		Input.MouseDown(r.x + 1, r.y + 1); Host.Frame();
		Application.openedURL = null; Host.Frame(); Input.MouseUp();
		Application.platform = RuntimePlatform.Android;
		Input.touches = new[] { new Touch { position = new Vector2(r.x + 1, r.y + 1), phase = TouchPhase.Stationary } };
		Host.Frame();
		Assert.Null(Application.openedURL);
	}

	[Theory]
	[InlineData("fija@img@u", true)]
	[InlineData("unityads", false)]
	[InlineData(null, false)]
	[InlineData("fija@img@u", false, false)] // the image not loaded: Unity Ads alone
	public void AdsByAnswerOnLevelLoads3And5(string answer, bool fija, bool image = true) {
		AdManager a = Ads(answer);
		// Clearing hayAd stands for an image that failed to load, leaving only Unity Ads.
		a.hayAd &= image;
		for (int i = 1; i <= 5; i++) {
			LoadLevels(1);
			// Ads come on loads 3 and 5 only: odd counts above 1.
			bool on = i % 2 == 1 && i > 1;
			Assert.Equal(on && fija, a.guiTexture.enabled && d.pause);
			Assert.Equal(on && !fija, Advertisement.isShowing);
			Advertisement.isShowing = false;
			if (on && fija) Click("AdSkipButton");
		}
	}

	[Fact]
	public void LoadingAdSkipLoadsTheLevel() {
		Host.Load("main_menu");
		GameManager.levelToLoad = "level_1";
		// An empty loading scene, so the level loads only through the skip button.
		Host.scenes["loading"] = () => { };
		GameObject s = Button("skipAdvButton", .8f, .8f, typeof(Backup));
		GUITexture adv = Scenes.Go("AdvManager", s, typeof(GUITexture)).guiTexture, dl = Scenes.Go("AdvDownload", s, typeof(GUITexture)).guiTexture;
		s.guiTexture.enabled = dl.enabled = false;
		Host.Frame();
		Host.Load("loading");
		// Loading the loading scene shows the skip and download buttons and sets showingAdv.
		Assert.True(s.guiTexture.enabled && dl.enabled && Backup.showingAdv);
		// The first tap loads level_1 with the ad and the steering wheel off; the second hides the
		// buttons, clears showingAdv and turns the wheel back on.
		Tap(s);
		Assert.Equal("level_1", Application.loadedLevelName);
		Assert.False(adv.enabled || Find("Volante").GetComponent<RotableGui>().enabled);
		Tap(s);
		Assert.False(s.guiTexture.enabled || dl.enabled || Backup.showingAdv);
		Assert.True(Find("Volante").GetComponent<RotableGui>().enabled);
	}

	/// <summary>
	/// A traffic car at x with speed 10 and four wheel transforms.
	/// </summary>
	static TrafficCar Car(float x) {
		GameObject c = Go("car", typeof(TrafficCar));
		c.transform.position = new Vector3(x, 0, 0);
		var t = c.GetComponent<TrafficCar>();
		t.initSpeed = 10;
		t.wheel_1 = Scenes.Go("w", c).transform; t.wheel_2 = Scenes.Go("w", c).transform;
		t.wheel_3 = Scenes.Go("w", c).transform; t.wheel_4 = Scenes.Go("w", c).transform;
		return t;
	}

	static GameObject Box(string tag, float x, float z) {
		GameObject b = Go(tag, typeof(BoxCollider));
		b.tag = tag;
		b.transform.position = new Vector3(x, 1, z);
		return b;
	}

	[Fact]
	public void CarsSpawnDriveAndVanishAtTheEdge() {
		var t = Go("Traffic", typeof(TrafficControl)).GetComponent<TrafficControl>();
		t.timeRespawn = 60;
		t.sPoints = new[] { Go("sp").transform };
		t.sPoints[0].position = new Vector3(0, 0, 30);
		t.cars = new[] { Host.Prefab(null, Car(0).gameObject) };
		// The scenery edge sits just in front of the origin; driving into it removes the car.
		Box("BordeEscenario", 0, -.5f);
		// The first car spawns about 2 s in, at z 30, and drives toward -z.
		Host.Run(1.9f);
		Assert.Null(Find("car(Clone)"));
		Host.Run(.2f);
		Assert.Equal(29.2, Find("car(Clone)").transform.position.z, .1);
		Host.Run(2);
		Assert.Equal(9.2, Find("car(Clone)").transform.position.z, .1);
		Host.Run(.5f);
		Assert.Null(Find("car(Clone)"));
	}

	[Fact]
	public void TrafficSlowsWithin20StopsWithin10() {
		// Each car gets a box ahead at the given distance: Car or Trailer at 15 slows it below 5,
		// Player at 8 stops it, a Car at 25 or an untagged box at 8 leaves it at 10.
		string[] tag = { "Car", "Trailer", "Player", "Car", "Untagged" };
		float[] dist = { 15, 15, 8, 25, 8 };
		var cars = new TrafficCar[5];
		var boxes = new GameObject[5];
		for (int i = 0; i < 5; i++) { cars[i] = Car(10 * i); boxes[i] = Box(tag[i], 10 * i, -dist[i] - .5f); }
		Host.Frame();
		Assert.All(cars.Take(2), c => Assert.InRange(c.currentSpeed, .01f, 5));
		Assert.Equal(new[] { 0f, 10, 10 }, cars.Skip(2).Select(c => c.currentSpeed));
		// With the Player box gone the stopped car is back to full speed within 0.2 s.
		boxes[2].SetActive(false);
		Host.Run(.2f);
		Assert.Equal(10, cars[2].currentSpeed, .1);
	}

	[Fact]
	public void BarrierGoesUpAndDownUntilTheGameEnds() {
		var b = Go("Barrier", typeof(Barrier)).GetComponent<Barrier>();
		// Up first, down after timeUp, up again after timeDown more; once the game has ended
		// neither animation plays.
		b.timeUp = 1; b.timeDown = 2;
		Animation a = (b.barrierTube = Go("Tube", typeof(Animation))).animation;
		Host.Frame();
		Assert.True(a.IsPlaying("BarrierUp"));
		Host.Run(1.1f);
		Assert.True(a.IsPlaying("BarrierDown"));
		Host.Run(1.5f);
		Assert.True(a.IsPlaying("BarrierDown"));
		Host.Run(.6f);
		Assert.True(a.IsPlaying("BarrierUp"));
		LevelManager.gameEnded = true;
		Host.Run(3);
		Assert.False(a.IsPlaying("BarrierUp") || a.IsPlaying("BarrierDown"));
	}

	[Fact]
	public void LivesPickTheirTexture() {
		var l = Go("Lives", typeof(GUITexture), typeof(LifeManager)).GetComponent<LifeManager>();
		Texture2D[] c = Enumerable.Range(0, 4).Select(i => new Texture2D { name = "c" + i }).ToArray();
		l.c0 = c[0]; l.c1 = c[1]; l.c2 = c[2]; l.c3 = c[3];
		// Each life count from 3 down to 0 picks the texture with the same number.
		for (int v = 3; v >= 0; v--) {
			l.vidas = v;
			Host.Frame();
			Assert.Equal("c" + v, l.guiTexture.texture.name);
		}
	}

	[Fact]
	public void ScreenFitAndShadows() {
		Screen.width = 960; Screen.height = 640;
		// At 960x640 the button's inset doubles, (10, 20, 64, 32) to (20, 40, 128, 64); the
		// background fills the screen centred on its anchor.
		GameObject b = Button("Btn", 0, 0, typeof(ResizeGUI)), bg = Button("Background", 0, 0, typeof(ResizeGUI));
		b.guiTexture.pixelInset = new Rect(10, 20, 64, 32);
		// Shadow is kept while shadows are unsupported, removed once they are supported, and also
		// removed with an Adreno device name.
		SystemInfo.supportsShadows = false; SystemInfo.graphicsDeviceVersion = "OpenGL ES 2.0"; SystemInfo.graphicsDeviceName = "Tegra 3";
		Go("Shadow"); Go("PM", typeof(PerformanceManager)); Go("T1", typeof(SelectableTruck));
		Host.Frame();
		Assert.Equal(new Rect(20, 40, 128, 64), b.guiTexture.pixelInset);
		Assert.Equal(new Rect(-480, -320, 960, 640), bg.guiTexture.pixelInset);
		Assert.NotNull(Find("Shadow"));
		SystemInfo.supportsShadows = true;
		Host.Frame();
		Assert.Null(Find("Shadow"));
		Go("Shadow"); Go("T2", typeof(SelectableTruck));
		SystemInfo.graphicsDeviceName = "Adreno";
		Host.Frame();
		Assert.Null(Find("Shadow"));
	}

	[Fact]
	public void PropsSpinEachFrame() {
		// Arrow3D spins at 50 degrees a second about z; Rotate turns by its velocity each second,
		// here 30 about y.
		Transform a = Go("Arrow", typeof(Arrow3D)).transform;
		var r = Go("Prop", typeof(Rotate)).GetComponent<Rotate>();
		r.velocity = new Vector3(0, 30, 0);
		Host.Run(1);
		Assert.Equal(50, a.eulerAngles.z, .5);
		Assert.Equal(30, r.transform.eulerAngles.y, .5);
	}
}
