using System;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// Set by Play before each load and read by the wrapped builders at load time, so it stays in
	/// force for later loads until Play replaces it; null leaves the stock setup.
	/// </summary>
	Action<LevelManager> cfg;
	public LevelTests() {
		Action b = Host.scenes["level_1"];
		// b keeps the stock level_1 builder, and both scene names run it, so level_25 plays with
		// level_1's layout; the lambda reads cfg when the scene loads, not when it is made.
		Host.scenes["level_1"] = Host.scenes["level_25"] = () => { b(); if (cfg != null) cfg(Manager); };
		// The crash camera target is cloned from this prefab, which is why
		// CrashEndsLevelWithCrashCamera looks for "TargetCrashCamera(Clone)".
		Host.Prefab("TargetCrashCamera", Scenes.Go("TargetCrashCamera"));
	}
	static LevelManager Manager { get { return Find("LevelManager").GetComponent<LevelManager>(); } }
	static string Res { get { return Manager.resultLabel.text; } }
	static bool Over { get { return Manager.GUIResults.activeSelf; } }
	static string Txt(string n) { return Find(n).guiText.text; }
	static string Mat(string n) { return Find(n).GetComponent<Renderer>().material.name; }
	static Collider Col(string n) { return Find(n).GetComponent<Collider>(); }
	static Transform CamTarget { get { return Find("Main Camera").GetComponent<SmoothFollow>().target; } }
	/// <summary>
	/// f runs between the scene build and the first frame, so Start-time reads already see its
	/// changes; the truck is returned after main_menu, the level and one frame.
	/// </summary>
	CamionManejo Play(Action<LevelManager> f = null, string lvl = "level_1") {
		cfg = f;
		return PlayLevel(lvl);
	}
	static void NoTrailer(LevelManager m) { m.requireTrailerToWin = false; }
	/// <summary>
	/// One OnTriggerStay with the named collider, then a frame so Update can act on what the
	/// trigger set.
	/// </summary>
	static void Stay(string who, string what) { Find(who).SendMessage("OnTriggerStay", Col(what)); Host.Frame(); }
	/// <summary>
	/// The click only hitches because the trigger stay just before put the truck's hitch inside the
	/// trailer's hitch zone.
	/// </summary>
	static void Hitch() { Stay("Truck/EngancheCamion", "Trailer/EngancheAcoplado"); Click("BotonEnganche"); }
	static void Exit() { Find("Truck/EngancheCamion").SendMessage("OnTriggerExit", Col("Trailer/EngancheAcoplado")); }
	/// <summary>
	/// The speed is zeroed first: StoppedOnWinPointWins shows that a truck on the WinPoint at speed
	/// 1 does not win.
	/// </summary>
	static void Win(CamionManejo t) { t.GetComponent<Rigidbody>().velocity = new Vector3(); Stay("Truck", "WinPoint"); }
	static void Hit(string who, Collider c) {
		// The one contact point at z 5 is where the crash camera target ends up.
		Find(who).SendMessage("OnCollisionEnter", new Collision { collider = c, contacts = new[] { new ContactPoint { point = new Vector3(1, 0, 5) } } });
	}
	/// <summary>
	/// A free-standing box collider with the given tag, used as something to hit.
	/// </summary>
	static Collider Box(string n, string tag = "Untagged") {
		GameObject g = Scenes.Go(n, null, typeof(BoxCollider));
		g.tag = tag;
		return g.GetComponent<Collider>();
	}

	[Fact]
	public void StartSpawnsPickedTruckAndTrailerWithSkyAndTask() {
		// Moving SpawnPoint inside cfg, before the first frame, is enough for the truck to spawn
		// there.
		var t = Play(m => Find("SpawnPoint").transform.position = new Vector3(5, 0, 3));
		Assert.Equal(new Vector3(5, 0, 3), t.transform.position);
		Assert.Equal(new Vector3(0, 0, -14), Find("Trailer").transform.position);
		Assert.Equal("SkyBoxCiudad", RenderSettings.skybox.name);
		Assert.StartsWith("Task: Attach the trailer.", Txt("GUITask"));
		// With night and montanias both set the night skybox is chosen, and the reverse-parking
		// task replaces the trailer task.
		Play(m => { m.night = m.montanias = m.parkInReverseToWin = true; NoTrailer(m); });
		Assert.Equal("SkyBoxNoche", RenderSettings.skybox.name);
		Assert.Equal("Task: Park in REVERSE in the parking zone", Txt("GUITask"));
		// With pickedTrailer set to trailer_2 the level spawns that prefab as "Trailer"; this
		// prefab has no EngancheAcoplado child, so none is found.
		Host.Prefab("Prefabs/trailer_2", Scenes.Go("trailer_2", null, typeof(Rigidbody)));
		PlayerPrefs.SetString("pickedTrailer", "trailer_2");
		Play(m => { m.montanias = true; m.taskText = "Go"; });
		Assert.NotNull(Find("Trailer"));
		Assert.Null(Find("Trailer/EngancheAcoplado"));
		Assert.Equal("SkyBoxMontanias", RenderSettings.skybox.name);
		// The shadow label carries taskText wrapped in a black colour tag.
		Assert.Equal("<color=black>Go</color>", Txt("GUITaskShadow"));
	}

	[Fact]
	public void ClockCountsDownToTimeOut() {
		// With time 3 the label reads 2 after one second, the level times out at 3 with no
		// NextLevel button, and running on leaves the label at 0 rather than going negative.
		Play(m => m.time = 3);
		Host.Run(1);
		Assert.Equal("2", Txt("TimerLabel"));
		Assert.False(Over);
		Host.Run(2);
		Assert.Equal("Time Out!", Res);
		Assert.True(Over);
		Assert.Null(Find("NextLevel"));
		Host.Run(2);
		Assert.Equal("0", Txt("TimerLabel"));
	}

	[Fact]
	public void PedalsWheelAndLeverDrive() {
		var t = Play();
		// At rest the wheels hold a brake torque of 50.
		Assert.Equal(50, t.MiddleLeftWheel.brakeTorque);
		Rigidbody rb = t.GetComponent<Rigidbody>();
		// Full throttle in the first gear gives 230 divided by that gear's ratio, 4.31 here, about
		// 53.4.
		float torque = 230 / 4.31f;
		Input.KeyDown(KeyCode.W);
		Host.Run(0.04f);
		Assert.Equal(torque, t.MiddleLeftWheel.motorTorque, 2);
		// At a forward speed of 7 the motor torque drops to 0.
		rb.velocity = new Vector3(0, 0, 7);
		Host.Frame();
		Assert.Equal(0, t.MiddleRightWheel.motorTorque);
		rb.velocity = new Vector3(0, 0, 4);
		// Shifting to reverse with the truck still rolling forward at 4 gives no torque but lights
		// the reverse lamp; only once stopped does W drive with the negated torque.
		Click("Palanca");
		Assert.Equal(0, t.MiddleLeftWheel.motorTorque);
		Assert.Equal("lightMaterial", Mat("ReverseLight_2"));
		rb.velocity = new Vector3();
		Host.Frame();
		Assert.Equal(-torque, t.MiddleRightWheel.motorTorque, 2);
		Input.KeyUp(KeyCode.W);
		// At (368, 48) the mouse is on the brake pedal: brake torque 1000, no motor torque, stop
		// lamp lit.
		Input.MouseDown(368, 48);
		Host.Run(0.04f);
		Assert.Equal(1000, t.MiddleLeftWheel.brakeTorque);
		Assert.Equal(0, t.MiddleLeftWheel.motorTorque);
		Assert.Equal("lightMaterial", Mat("StopLight_1"));
		// At (150, 80) the mouse is on the steering wheel, turning both front wheels to 18
		// degrees; the brake is released, so the stop lamp goes dark.
		Input.MouseDown(150, 80);
		Host.Run(0.04f);
		Assert.Equal(18, t.FrontLeftWheel.steerAngle, 1);
		Assert.Equal(18, t.FrontRightWheel.steerAngle, 1);
		Assert.Equal("difuseMaterial", Mat("StopLight_2"));
		Input.MouseUp();
		Host.Run(0.04f);
		// Once released the wheel eases back, to about 17.3 degrees after another 0.04 s.
		Assert.Equal(17.3, t.FrontLeftWheel.steerAngle, 1);
		// On Android touches replace the mouse; a touch at (440, 48) works the gas pedal, still in
		// reverse.
		Application.platform = RuntimePlatform.Android;
		Input.touches = new[] { new Touch { position = new Vector2(440, 48) } };
		Host.Run(0.04f);
		Assert.Equal(-torque, t.MiddleLeftWheel.motorTorque, 2);
	}

	[Fact]
	public void HitchButtonHitchesAndUnhitches() {
		var t = Play();
		GameObject tr = Find("Trailer");
		// A trailer wheel and a WheelAlignment flagged acoplado and tied to the trailer's joint,
		// so unhitching can be seen to brake the trailer wheel.
		var tw = Scenes.Go("W", tr, typeof(WheelCollider)).GetComponent<WheelCollider>();
		var wa = Scenes.Go("WM", tr, typeof(WheelAlignment)).GetComponent<WheelAlignment>();
		wa.acoplado = true;
		ConfigurableJoint j = wa.cfgJoint = tr.GetComponent<ConfigurableJoint>();
		wa.CorrespondingCollider = tw;
		GUITexture b = Find("BotonEnganche").guiTexture;
		SmoothFollow cam = Find("Main Camera").GetComponent<SmoothFollow>();
		// The hitch button stays hidden until the two hitch points overlap.
		Assert.False(b.enabled);
		Hitch();
		Assert.True(b.enabled);
		Assert.True(t.AttachedTrailer);
		Assert.Same(t.GetComponent<Rigidbody>(), j.connectedBody);
		Assert.False(cam.closeCamera);
		Assert.Null(Find("Trailer/TutorialObjects"));
		// Hitching connects the joint to the truck and locks z motion; unhitching below clears the
		// body, frees z, restores the close camera and the tutorial objects, and brakes the
		// trailer wheel at 1000.
		Assert.Equal(ConfigurableJointMotion.Locked, j.zMotion);
		Click("BotonEnganche");
		Assert.False(t.AttachedTrailer);
		Assert.Null(j.connectedBody);
		Assert.True(cam.closeCamera);
		Assert.NotNull(Find("Trailer/TutorialObjects"));
		Assert.Equal(ConfigurableJointMotion.Free, j.zMotion);
		Assert.Equal(1000, tw.brakeTorque);
		// Leaving the zone while unhitched hides the button again;
		// NoHitchOutsideZoneNorUnhitchedWin shows it stays shown while hitched.
		Exit();
		Assert.False(b.enabled);
	}

	[Fact]
	public void StoppedOnWinPointWins() {
		var t = Play();
		Hitch();
		// Neither the trailer alone on the WinPoint nor the truck moving at 1 ends the level.
		Stay("Trailer", "WinPoint");
		t.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
		Stay("Truck", "WinPoint");
		Assert.False(Over);
		Win(t);
		Assert.Equal("Excellent!", Res);
		Assert.Equal("Stars_3", Manager.starsResult.texture.name);
		Assert.Null(Find("GameControls"));
		// Winning level 1 unlocks level index 1, stores 2 unlocked levels and writes 3 stars as
		// the first entry.
		Assert.Equal("unlocked", GameManager.levels[1]);
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.StartsWith("3;0;", PlayerPrefs.GetString("levelStars"));
		// In reverse-parking mode the trailer staying on the WinPoint is enough to end the level.
		Play(m => m.parkInReverseToWin = true);
		Stay("Trailer", "WinPoint");
		Assert.True(Over);
	}

	[Fact]
	public void CrashEndsLevelWithCrashCamera() {
		Play();
		// The crash shows on the next frame, and the camera follows a cloned crash target placed
		// at the contact's z.
		Hit("Truck", Box("Wall"));
		Host.Frame();
		Assert.Equal("Oh no, you have crashed!", Res);
		Assert.True(Over);
		Assert.Null(Find("NextLevel"));
		Assert.Equal("TargetCrashCamera(Clone)", CamTarget.name);
		Assert.Equal(5, CamTarget.position.z);
	}

	[Fact]
	public void WheelMeshFollowsColliderTurnsAndSkids() {
		var t = Play();
		WheelCollider c = t.FrontLeftWheel;
		// The wheel collider sits at y 1 over ground at y 0.2; with ground under it the mesh is
		// set to y 1.2 and rpm 100 turns it 8 degrees in 0.04 s, while sideways slip 1.4 leaves no
		// skid mark.
		c.transform.position = new Vector3(0, 1, 0);
		GameObject ground = Scenes.Go("Ground", null, typeof(BoxCollider));
		ground.transform.position = new Vector3(0, 0.2f, 0);
		var w = Scenes.Go("WM", t.gameObject, typeof(WheelAlignment)).GetComponent<WheelAlignment>();
		w.CorrespondingCollider = c;
		w.SlipPrefab = Host.Prefab(null, Scenes.Go("Skid"));
		c.rpm = 100;
		c.groundHit.sidewaysSlip = 1.4f;
		Host.Run(0.04f);
		Assert.Equal(1.2, w.transform.position.y, 3);
		Assert.Equal(8, w.transform.eulerAngles.x, 2);
		Assert.Null(Find("Skid(Clone)"));
		// Without ground the mesh drops to y 0.9, and slip -2 spawns a skid mark at the hit
		// point's x.
		ground.SetActive(false);
		c.groundHit = new WheelHit { sidewaysSlip = -2, point = new Vector3(3, 0, 0) };
		Host.Frame();
		Assert.Equal(0.9, w.transform.position.y, 3);
		Assert.Equal(3, Find("Skid(Clone)").transform.position.x);
	}

	[Fact]
	public void StarsByTimeLeftBestKeptAndLastLevel() {
		// Each win is immediate, so time left equals the level time: 20 gives 2 stars, 40 gives 3,
		// 19 gives 1, and the stored entry keeps the best, so 3 stays after the 1-star win.
		foreach (var s in new[] { (20, "Stars_2", "2;"), (40, "Stars_3", "3;"), (19, "Stars_1", "3;") }) {
			Win(Play(m => { m.time = s.Item1; NoTrailer(m); }));
			Assert.Equal(s.Item2, Manager.starsResult.texture.name);
			Assert.StartsWith(s.Item3 + "0;", PlayerPrefs.GetString("levelStars"));
		}
		// A win on level 1 does not lower a higher unlocked count.
		PlayerPrefs.SetInt("unlockedLevels", 5);
		Win(Play(NoTrailer));
		Assert.Equal(5, PlayerPrefs.GetInt("unlockedLevels"));
		// level_25 is the last level: its own message, no NextLevel, and its stars in the last
		// stored entry.
		Win(Play(NoTrailer, "level_25"));
		Assert.Equal("You've unlocked all levels!", Res);
		Assert.Null(Find("NextLevel"));
		Assert.EndsWith(";0;3;", PlayerPrefs.GetString("levelStars"));
	}

	[Fact]
	public void TimeOutAndCrashEndTheGameOnce() {
		// After the time-out a win changes nothing: the message stays, nothing unlocks and the
		// brakes stay at 1000.
		var t = Play(m => { m.time = 2; NoTrailer(m); });
		Host.Run(2);
		Win(t);
		Assert.Equal("Time Out!", Res);
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(1000, t.MiddleLeftWheel.brakeTorque);
		// A crash at one second stops the clock at 1, and the later time-out does not replace the
		// crash message.
		Play(m => m.time = 2);
		Host.Run(1);
		Hit("Truck", Box("Wall"));
		Host.Run(3);
		Assert.Equal("Oh no, you have crashed!", Res);
		Assert.Equal("1", Txt("TimerLabel"));
	}

	[Fact]
	public void GearsShiftUpAndDownWithRpm() {
		var t = Play();
		Input.KeyDown(KeyCode.W);
		Host.Frame();
		// Pairs of front-wheel rpm and the gear expected: 600 keeps gear 0 going up, yet 600
		// coming down from gear 5 only drops to gear 2, and 300 returns to 0; each gear's torque
		// is 230 over its ratio.
		foreach (var g in new[] { (600, 0), (900, 1), (1500, 2), (3000, 5), (600, 2), (300, 0) }) {
			t.FrontLeftWheel.rpm = t.FrontRightWheel.rpm = g.Item1;
			Host.Frame();
			Assert.Equal(g.Item2, t.CurrentGear);
			Assert.Equal(230 / t.GearRatio[g.Item2], t.MiddleLeftWheel.motorTorque, 2);
		}
	}

	[Fact]
	public void NoHitchOutsideZoneNorUnhitchedWin() {
		var t = Play();
		// A click with no overlap, or after the hitch points have parted again, does not hitch.
		Click("BotonEnganche");
		Assert.False(t.AttachedTrailer);
		Stay("Truck/EngancheCamion", "Trailer/EngancheAcoplado");
		Exit();
		Click("BotonEnganche");
		Assert.False(t.AttachedTrailer);
		// Reaching the WinPoint without the trailer does not win.
		Win(t);
		Assert.False(Over);
		Hitch();
		Exit();
		Assert.True(Find("BotonEnganche").guiTexture.enabled);
	}

	[Fact]
	public void CrashOnlyOnObstaclesWhilePlaying() {
		var t = Play(NoTrailer);
		// A collider under the trailer, standing for the trailer's own body.
		Scenes.Go("Body", Find("Trailer"), typeof(BoxCollider));
		// For the truck and then the trailer, hitting Ground, a Ground-tagged Road, Puente, Subida
		// or the other vehicle's part is no crash; an untagged wall after that is.
		foreach (var (who, own) in new[] { ("Truck", "Trailer/Body"), ("Trailer", "Truck/EngancheCamion") })
			foreach (Collider c in new[] { Box("Ground"), Box("Road", "Ground"), Box("Puente"), Box("Subida"), Col(own) })
				Hit(who, c);
		Assert.False(Over);
		Hit("Trailer", Box("Wall"));
		Assert.Equal("Oh no, you have crashed!", Res);
		// Once the level is won, hits from either vehicle change neither the result nor the camera
		// target.
		Win(Play(NoTrailer));
		Hit("Truck", Box("Wall"));
		Hit("Trailer", Box("Wall"));
		Assert.Equal("Excellent!", Res);
		Assert.Equal("TargetCamera", CamTarget.name);
	}
}
