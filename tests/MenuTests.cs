/*
 * Tests of the menu-side scripts: splash, stage and level choice, the loading screen and its phone
 * ad, result buttons, the pause menu, the truck shop and purchases, repair kits, menu music and
 * stored progress. Scenes the tests need beyond the example's are built by lambdas in Host.scenes,
 * which run on every Host.Load, so a test sets them before loading. Input is faked as a mouse
 * press or touch inside a GUI texture's screen rect followed by a frame, because the scripts read
 * input in Update.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// levelToLoad is static and the base constructor leaves it alone, so it is cleared here;
	/// LevelButtons checks it stays null until a free level is pressed.
	/// </summary>
	public MenuTests() { GameManager.levelToLoad = null; }

	static Texture2D NamedTexture(string n) { return new Texture2D { name = n }; }
	static string Tex(string n) { return Find(n).guiTexture.texture.name; }
	static string Scene { get { return Application.loadedLevelName; } }
	/// <summary>
	/// Down for exactly one frame, then up, so a script sees a single press.
	/// </summary>
	static void Key(KeyCode k) { Input.KeyDown(k); Host.Frame(); Input.KeyUp(k); }
	// The mouse goes down on a GUI texture for one frame.
	static void Press(string n) {
		// The 32 pixel offset puts the press inside the texture rather than on its corner.
		Rect r = Find(n).guiTexture.GetScreenRect();
		Input.MouseDown(r.x + 32, r.y + 32); Host.Frame(); Input.MouseUp();
	}
	// ScrollTrucks' list at 480x320: view at GUI (20, 32), buttons 0.15 * height square, espacio 0.
	static void List(int i) {
		// At 480x320, s is 48, so item i is centred at x 20 + 48i + 24, e.g. 92 for item 1; y is
		// flipped from GUI space, 320 - (32 + 24) = 264. The second frame lets the container swap
		// trucks.
		float s = Screen.height * .15f;
		Input.MouseDown(20 + i * s + s / 2, Screen.height - (32 + s / 2)); Host.Frame(); Input.MouseUp(); Host.Frame();
	}

	// select_truck shows plain truck models (the example's truck_1 drives and looks up a level's objects).
	static void Shop() {
		Host.Prefab("Prefabs/truck_1", Scenes.Go("truck_1"));
		Host.Prefab("Prefabs/truck_2", Scenes.Go("truck_2"));
		// The select_truck scene: a container, a stats texture, a list sending its messages to the
		// container, a buy-or-select button and a direct truck_2 button.
		Host.scenes["select_truck"] = () => {
			var c = Scenes.Go("TrucksContainer", null, typeof(TruckContainer)).GetComponent<TruckContainer>();
			Scenes.Go("TruckStats", null, typeof(GUITexture));
			var s = Scenes.Go("List", null, typeof(ScrollTrucks)).GetComponent<ScrollTrucks>();
			s.receptorMensaje = c.gameObject;
			s.listaBotones = new[] { NamedTexture("truck_1"), NamedTexture("truck_2") };
			var b = Scenes.Button("BuySelect", null, .8f, .1f, typeof(BuyAndSelectButton)).GetComponent<BuyAndSelectButton>();
			b.truckContainer = c; b.selectTexture = NamedTexture("Select"); b.buyTexture = NamedTexture("Buy");
			b.unibillComprar = Scenes.Go("Store", null, typeof(UnibillComprar)).GetComponent<UnibillComprar>();
			var t = Scenes.Button("Truck2", null, .1f, .3f, typeof(BotonSeleccionCamion)).GetComponent<BotonSeleccionCamion>();
			// The truck_2 prefab registered above under the same path.
			t.camionPrefab = (GameObject) Resources.Load("Prefabs/truck_2"); t.camionStats = NamedTexture("Stats_2");
		};
	}

	static void Unlock() {
		// An unlock-all button wired to its own store object; the frame lets it start.
		Scenes.Button("Unlock", null, .85f, .3f, typeof(BotonDesbloquearNiveles)).GetComponent<BotonDesbloquearNiveles>().unibillComprar
			= Scenes.Go("Store", null, typeof(UnibillComprar)).GetComponent<UnibillComprar>();
		Host.Frame();
	}

	static void PauseMenu() {
		// d is the pause controller; its buttons object holds the three pause buttons and starts
		// hidden.
		GameObject p = Scenes.Go("Pause", null, typeof(d)), b = p.GetComponent<d>().buttons = Scenes.Go("PauseButtons", p);
		string[] n = { "MainMenu", "ResumeGame", "ExitGame" };
		for (int i = 0; i < 3; i++) Scenes.Button(n[i], b, .3f + .2f * i, .75f, typeof(PauseButtons)).GetComponent<PauseButtons>().buttons = b;
		b.SetActive(false);
		Host.Frame();
	}

	/// <summary>
	/// While paused, ResumeGame is findable and both time scale and listener volume are 0;
	/// unpaused, it is gone and both are 1.
	/// </summary>
	static void Paused(bool p) {
		Assert.Equal(p, d.pause);
		Assert.Equal(p, Find("ResumeGame") != null);
		Assert.Equal(p ? 0 : 1, Time.timeScale);
		Assert.Equal(p ? 0 : 1, AudioListener.volume);
	}

	[Fact]
	public void Splash() {
		// With time 3 the splash stays at 2.9 s and main_menu is loaded by 3.1 s.
		Host.scenes["splashscreen"] = () => {
			var s = Scenes.Go("Splash", null, typeof(SceneLoad)).GetComponent<SceneLoad>();
			s.time = 3; s.sceneName = "main_menu";
		};
		Host.Load("splashscreen");
		Host.Run(2.9f);
		Assert.Equal("splashscreen", Scene);
		Host.Run(.2f);
		Assert.Equal("main_menu", Scene);
	}

	[Fact]
	public void StageChoice() {
		Host.Load("main_menu"); Host.Frame();
		// Choosing stage 2 shows its level buttons and hides stage 1 and the stage chooser;
		// PrevStage brings the chooser back.
		Click("SelectStage_2");
		Assert.NotNull(Find("Stage_2/Level10"));
		Assert.Null(Find("Stage_1"));
		Assert.Null(Find("Stages"));
		Click("PrevStage");
		Assert.Null(Find("Stage_2"));
		Assert.NotNull(Find("Stages/SelectStage_3"));
		// On Android a touch only counts in its Began phase: a stationary touch on the button does
		// nothing.
		Application.platform = RuntimePlatform.Android;
		Rect r = Find("SelectStage_1").guiTexture.GetScreenRect();
		Input.touches = new[] { new Touch { position = new Vector2(r.x + 1, r.y + 1), phase = TouchPhase.Stationary } };
		Host.Frame();
		Assert.Null(Find("Stage_1"));
		Input.touches[0].phase = TouchPhase.Began; Host.Frame();
		Assert.NotNull(Find("Stage_1"));
	}

	[Fact]
	public void LevelButtons() {
		Host.Load("main_menu"); Host.Frame();
		Click("SelectStage_1");
		// Level 1 is open and shows its number texture; level 2 is locked, shows the padlock, and
		// pressing it neither loads nor sets a level.
		Assert.Equal("BotonLevel1", Tex("Level1"));
		Assert.Equal("Stars_0", Tex("Level1/Stars"));
		Assert.Equal("BotonLevelCandado", Tex("Level2"));
		Assert.Equal("Stars_0", Tex("Level2/Stars"));
		Click("Level2");
		Assert.Equal("main_menu", Scene);
		Assert.Null(GameManager.levelToLoad);
		Press("Level1");
		Assert.Equal("loading", Scene);
		Assert.Equal("level_1", GameManager.levelToLoad);
	}

	[Fact]
	public void LoadingScreen() {
		// The loading scene loads levelToLoad within a frame.
		Host.Load("main_menu");
		GameManager.levelToLoad = "level_1";
		Host.Load("loading"); Host.Frame();
		Assert.Equal("level_1", Scene);
		// On WP8 with the phone ad handler the loading scene waits with the ad visible and the
		// loading text hidden, until a tap on Loading hides the ad and loads the level.
		Application.platform = RuntimePlatform.WP8Player;
		Action build = Host.scenes["loading"];
		Host.scenes["loading"] = () => { build(); Scenes.Go("Ad", null, typeof(ManejadorW8P)); };
		Host.Load("loading"); Host.Run(1);
		Assert.Equal("loading", Scene);
		Assert.True(PhoneAdControl.visible);
		Assert.False(Find("LoadingText").guiTexture.enabled);
		Rect r = Find("Loading").guiTexture.GetScreenRect();
		Input.touches = new[] { new Touch { position = new Vector2(r.x + 1, r.y + 1), phase = TouchPhase.Began } };
		Host.Frame();
		Assert.False(PhoneAdControl.visible);
		Assert.Equal("level_1", Scene);
	}

	[Fact]
	public void ResultButtons() {
		// Counts builds of level_7, so the reload done by Replay shows up as a second build.
		int built = 0;
		Action<string, float, Boton> r = (n, x, b) => Scenes.Button(n, null, x, .3f, typeof(BotonesResultado)).GetComponent<BotonesResultado>().tipoBoton = b;
		Host.scenes["level_7"] = Host.scenes["level_25"] = () => {
			built++; r("Menu", .2f, Boton.menu); r("Replay", .5f, Boton.repetir); r("Next", .8f, Boton.siguiente);
		};
		Host.Load("level_7");
		// Set by hand as if the level had just ended with level 8 next.
		LevelManager.nextLevel = 8; LevelManager.gameEnded = true;
		Press("Replay");
		Assert.Equal(2, built);
		Assert.False(LevelManager.gameEnded);
		Press("Next");
		Assert.Equal("loading", Scene);
		Assert.Equal("level_8", GameManager.levelToLoad);
		Host.Load("level_7");
		Press("Menu");
		Assert.Equal("main_menu", Scene);
		// From level_25, with nextLevel 26, Next returns to the main menu.
		Host.Load("level_25");
		LevelManager.nextLevel = 26;
		Press("Next");
		Assert.Equal("main_menu", Scene);
	}

	[Fact]
	public void Pause() {
		PlayLevel(); PauseMenu();
		// Escape and P both toggle the pause; ResumeGame needs a further frame before the game
		// runs again.
		Key(KeyCode.Escape); Paused(true);
		Key(KeyCode.Escape); Paused(false);
		Key(KeyCode.P); Paused(true);
		Press("ResumeGame"); Host.Frame(); Paused(false);
		Key(KeyCode.P);
		Press("ExitGame");
		Assert.True(Application.quit);
		Press("MainMenu");
		Assert.Equal("main_menu", Scene);
		Host.Frame(); Paused(false);
	}

	[Fact]
	public void TruckChoice() {
		Shop(); Host.Load("main_menu");
		Scenes.Button("ChangeTruck", null, .85f, .05f, typeof(ChangeTruckButton));
		// ChangeTruck opens select_truck, whose first frame shows truck_1 with Select.
		Host.Frame(); Press("ChangeTruck");
		Assert.Equal("select_truck", Scene);
		Host.Frame();
		Assert.NotNull(Find("TrucksContainer/truck_1(Clone)"));
		Assert.Equal("Select", Tex("BuySelect"));
		// truck_2 is not bought, so choosing it in the list swaps the model and shows Buy;
		// choosing truck_1 goes back to Select.
		List(1);
		Assert.NotNull(Find("TrucksContainer/truck_2(Clone)"));
		Assert.Null(Find("TrucksContainer/truck_1(Clone)"));
		Assert.Equal("Buy", Tex("BuySelect"));
		List(0);
		Assert.Null(Find("TrucksContainer/truck_2(Clone)"));
		Assert.Equal("Select", Tex("BuySelect"));
		// The direct truck_2 button also swaps the model and shows its stats.
		Click("Truck2");
		Assert.NotNull(Find("TrucksContainer/truck_2(Clone)"));
		Assert.Equal("Stats_2", Tex("TruckStats"));
		// Selecting truck_1 stores it with trailer_1 and returns to the main menu.
		List(0); Press("BuySelect");
		Assert.Equal("main_menu", Scene);
		Assert.Equal("truck_1", PlayerPrefs.GetString("pickedTruck"));
		Assert.Equal("trailer_1", PlayerPrefs.GetString("pickedTrailer"));
		var v = Scenes.Go("V", null, typeof(ScrollTrucks)).GetComponent<ScrollTrucks>();
		// A vertical list with no buttons gets a visible length of the screen height less 40, 280
		// at 320.
		v.modo = Modos.Vertical; v.listaBotones = new Texture2D[0];
		Host.Frame();
		Assert.Equal(320 - 40, v.largoVisible);
	}

	[Fact]
	public void Shopping() {
		Shop(); Host.Load("select_truck"); Host.Frame();
		// Buying truck_2 starts a store purchase with id truck_2, and the button reads Buy until
		// the purchase completes and stores the flag.
		List(1); Press("BuySelect"); Host.Frame();
		Assert.Equal("truck_2", Unibiller.pending.Id);
		Assert.Equal("Buy", Tex("BuySelect"));
		Unibiller.CompletePurchase(); Host.Frame();
		Assert.Equal("yes", PlayerPrefs.GetString("Purchased_Truck_2"));
		Assert.Equal("Select", Tex("BuySelect"));
		Press("BuySelect");
		Assert.Equal("truck_2", PlayerPrefs.GetString("pickedTruck"));
		Assert.Equal("main_menu", Scene);
		Click("SelectStage_3"); Click("PrevStage");
		// Completing the unlock purchase sets 25 unlocked levels, so level 25 opens and loads.
		Unlock(); Press("Unlock");
		Assert.Equal("unlocklevels", Unibiller.pending.Id);
		Unibiller.CompletePurchase(); Host.Frame();
		Assert.Equal(25, PlayerPrefs.GetInt("unlockedLevels"));
		Click("SelectStage_3");
		Assert.Equal("BotonLevel25", Tex("Level25"));
		Press("Level25");
		Assert.Equal("loading", Scene);
		Assert.Equal("level_25", GameManager.levelToLoad);
	}

	[Fact]
	public void RepairKits() {
		// With time 2 the first kit arrives after about a second and each next one after 2 more;
		// the count stops at 3/3 and the countdown text is empty then. repairments starts at 0
		// from the base constructor.
		var k = Scenes.Go("Kits", null, typeof(GUIText), typeof(RepairmentKit_Cowntdown)).GetComponent<RepairmentKit_Cowntdown>();
		k.time = 2;
		GUIText count = k.repairmentText = Scenes.Go("KitCount", null, typeof(GUIText)).guiText;
		Host.Frame();
		Assert.Equal("0/3", count.text);
		Assert.Equal("(Next repairment kit in 1 seconds)", k.guiText.text);
		Host.Run(1); Host.Frame();
		Assert.Equal("1/3", count.text);
		Assert.Equal("(Next repairment kit in 2 seconds)", k.guiText.text);
		Host.Run(1.9f);
		Assert.Equal("1/3", count.text);
		Host.Run(.2f);
		Assert.Equal("2/3", count.text);
		Host.Run(10);
		Assert.Equal("3/3", count.text);
		Assert.Equal("", k.guiText.text);
	}

	[Fact]
	public void MusicInMenu() {
		Host.Load("main_menu");
		// Music plays in the main menu, stops once a level loads and plays again back in the menu.
		AudioSource m = Scenes.Go("Music", null, typeof(AudioSource), typeof(Music)).audio;
		Host.Frame();
		Assert.True(m.isPlaying);
		Click("SelectStage_1"); Press("Level1"); Host.Frame();
		Assert.False(m.isPlaying);
		Host.Load("main_menu"); Host.Frame();
		Assert.True(m.isPlaying);
	}

	[Fact]
	public void ProgressStoredAndReadBack() {
		Host.Load("main_menu");
		// Fresh progress: 25 zero-star entries and only level 1 unlocked.
		Assert.Equal(string.Concat(Enumerable.Repeat("0;", 25)), PlayerPrefs.GetString("levelStars"));
		Assert.Equal(new[] { "unlocked" }.Concat(Enumerable.Repeat("locked", 24)), GameManager.levels);
		PlayerPrefs.SetInt("unlockedLevels", 10);
		// Levels 1 to 10 get 1, 2, 3 stars in turn; level 10 is index 9, 9 % 3 + 1 = 1, hence
		// Stars_1, and level 11 stays locked.
		string[] stars = Enumerable.Range(0, 25).Select(i => i < 10 ? (i % 3 + 1) + "" : "0").ToArray();
		PlayerPrefs.SetString("levelStars", string.Concat(stars.Select(s => s + ";")));
		Host.Load("main_menu");
		Assert.Equal(Enumerable.Range(0, 25).Select(i => i < 10 ? "unlocked" : "locked"), GameManager.levels);
		Assert.Equal(stars, GameManager.levelStars);
		Host.Frame(); Click("SelectStage_2");
		Assert.Equal("Stars_1", Tex("Level10/Stars"));
		Assert.Equal("BotonLevelCandado", Tex("Level11"));
	}

	[Fact]
	public void PausedButtonsIgnoreInput() {
		Host.Load("main_menu"); Unlock();
		Scenes.Button("ChangeTruck", null, .85f, .05f, typeof(ChangeTruckButton));
		PauseMenu();
		// While paused, stage choice, the truck change and the unlock purchase all ignore input.
		Key(KeyCode.P);
		Click("SelectStage_1"); Press("ChangeTruck"); Press("Unlock"); Host.Frame();
		Assert.Null(Find("Stage_1"));
		Assert.Null(Unibiller.pending);
		Assert.Equal("main_menu", Scene);
		// Unpaused, stage 1 opens; paused again, Level1 and PrevStage are ignored.
		Key(KeyCode.P); Click("SelectStage_1");
		Key(KeyCode.P); Press("Level1"); Click("PrevStage");
		Assert.Equal("main_menu", Scene);
		Assert.NotNull(Find("Stage_1"));
	}

	[Fact]
	public void PurchaseStaysUnpaid() {
		Shop(); Host.Load("select_truck"); Host.Frame();
		// The purchase never completes, so the second press neither selects nor leaves the scene,
		// and nothing is stored.
		List(1); Press("BuySelect"); Host.Run(1);
		Press("BuySelect"); Host.Frame();
		Assert.Equal("select_truck", Scene);
		Assert.Equal("truck_1", PlayerPrefs.GetString("pickedTruck"));
		Assert.Equal("", PlayerPrefs.GetString("Purchased_Truck_2"));
		Host.Load("select_truck"); Host.Frame(); List(1);
		Assert.Equal("Buy", Tex("BuySelect"));
		// An unlock purchase left incomplete keeps level 2 locked.
		Host.Load("main_menu"); Unlock(); Press("Unlock");
		Host.Load("main_menu"); Host.Frame(); Click("SelectStage_1");
		Assert.Equal("BotonLevelCandado", Tex("Level2"));
	}
}
