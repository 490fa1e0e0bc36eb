using System;
using UnityEngine;
using Xunit;

// The level scenes' play and rules, in Kit's level scene.
public class LevelTests
{
	static GameObject H { get { return Kit.Hero; } }
	static T Of<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static bool On(string gui) { return Of<GUITexture>(gui).enabled; }
	static float Dist(Vector3 a, Vector3 b) { return Vector3.Distance(a, b); }

	// No jump in the air, a jump from the ground, the held right button walks up to a wall, and
	// after a turn the arrows walk along the new floor.
	[Fact]
	public void WalkAndJump()
	{
		Kit.Level(extra: () => { Room(); H.transform.position = new Vector3(0, 3, 0); });
		Kit.Hold(KeyCode.UpArrow, 10);
		Assert.True(H.transform.position.y < 2.9f);
		Host.Step(60);
		Assert.Equal(0, H.transform.position.y, 1);
		Kit.Hold(KeyCode.UpArrow, 15);
		Assert.True(H.transform.position.y > 0.5f);
		Host.Step(60);
		Input.mousePosition = Kit.ScreenOfGui(GameObject.Find("Droite"));
		Kit.Hold(KeyCode.Mouse0, 100);
		Assert.InRange(H.transform.position.x, 2, 2.45f); // the wall starts at 3, the body ends at x+0.4
		Kit.Hold(KeyCode.LeftArrow, 40);
		Kit.Key(KeyCode.Q); // gravity to the left wall
		Host.Step(80);
		float y = H.transform.position.y;
		Kit.Hold(KeyCode.LeftArrow, 20);
		Assert.True(H.transform.position.y > y + 0.8f, "" + H.transform.position);
		Assert.Empty(Host.Errors);
	}

	// D, the compass and a tilt held 0.5 s each turn gravity on an altar; not a tilt with "Grav" "Manu".
	[Fact]
	public void TurnGravity()
	{
		CapsuleCollider flat = null, side = null;
		Kit.Level(extra: () =>
		{
			Room();
			Kit.Gui("BoussoleS", null, "Untagged", 0.5f, 0.9f);
			Kit.Gui("DroiteP", null, "BoutonDroit", 0.9f, 0.5f, layer: Kit.Layer("Portrait")).Add<Button>();
			flat = Spike(20, 0);
			side = Spike(25, 90);
			H.GetComponentInChildren<InteractiveCloth>().tearFactor = 0.5f;
		});
		gravityController g = H.GetComponent<gravityController>();
		Kit.Key(KeyCode.D);
		Assert.Equal(2, g.currGrav);
		Assert.True(Dist(H.transform.up, Vector3.left) < 0.01f);
		Assert.True(Dist(g.gravVec, new Vector3(9.81f, 0, 0)) < 0.01f);
		Assert.Equal(1, PlayerPrefs.GetInt("NbRotate"));
		Assert.False(On("Droite"));
		Assert.True(On("DroiteP"));
		Assert.False(flat.enabled);
		Assert.True(side.enabled);
		Assert.Equal(0, H.GetComponentInChildren<InteractiveCloth>().tearFactor);
		Assert.Equal("Anger", H.GetComponent<godController>().getGodState());
		Host.Step(60); // on the right wall
		Kit.MouseDown(Kit.ScreenOfGui(GameObject.Find("BoussoleS"))); // held on, and landed, it turns once
		Host.Step(80);
		Kit.MouseUp();
		Assert.Equal(0, g.currGrav);
		Assert.Equal(2, PlayerPrefs.GetInt("NbRotate"));
		Assert.True(On("Droite") && !On("DroiteP") && flat.enabled && !side.enabled);
		Input.acceleration = Vector3.up; // a short tilt, then flat: it counts for nothing
		Host.Step(15);
		Input.acceleration = Vector3.zero;
		Host.Step(5);
		Input.acceleration = Vector3.up;
		Host.Step(20);
		Assert.Equal(0, g.currGrav);
		Host.Step(10);
		Assert.Equal(1, g.currGrav);
		Assert.Equal(3, PlayerPrefs.GetInt("NbRotate"));
		Host.Step(80); // on the ceiling
		PlayerPrefs.SetString("Grav", "Manu");
		Input.acceleration = Vector3.down;
		Host.Step(60);
		Assert.Equal(1, g.currGrav);
		Assert.Same(g, H.GetComponent<gravityController>()); // no reload on the way
		Assert.Empty(Host.Errors);
		// Two turns in a row shrink the box once; it is whole again, the boss gone before its own reset.
		GameObject boss = null;
		Kit.Level(extra: () => { Altar(0); boss = Kit.Obj("Boss", null, "Boss", 20, 1); boss.Box(4, 2, 2); boss.Add<Rigidbody>(); });
		Kit.Key(KeyCode.S);
		Kit.Key(KeyCode.S);
		Host.Seconds(0.6f);
		UnityEngine.Object.Destroy(boss);
		Host.Seconds(0.6f);
		Assert.Equal(2, H.GetComponent<BoxCollider>().size.y, 3);
		Assert.Empty(Host.Errors);
	}

	// After an anger (S turns to the same side), E on an altar prays; 2 s later the god is joyful.
	// A tap on a second altar prays again.
	[Fact]
	public void Pray()
	{
		GameObject altar = null, walls = null;
		Kit.Level(extra: () =>
		{
			altar = Altar(0);
			Kit.Obj("Torche", altar);
			Kit.Obj("aura", altar);
			altar.Add<Halo>();
			foreach (string c in new[] { "CheckTopLeft", "CheckTopRight", "CheckBottomLeft", "CheckBottomRight" })
				Kit.Obj(c, altar, "Untagged", c.Contains("Left") ? -0.9f : 0.9f, c.Contains("Top") ? 1 : -1);
			altar.Add<destroyAltar>();
			walls = Kit.Obj("Murs", null, "Untagged", 0, 1.6f, 1);
			Kit.Obj("Mur", walls).Box(3, 3, 1);
			Altar(5);
			Traps();
			Kit.Obj("Iris", null, "EyeText").Add<MeshRenderer>();
			godController god = H.GetComponent<godController>();
			god.textJoy = new Texture2D(1, 1) { name = "SolJoie" };
			god.textEyeJoy = new Texture2D(1, 1) { name = "OeilJoie" };
			H.GetComponent<GestionLight>().ColorJoy1 = new Color(0, 1, 0);
		});
		Kit.Key(KeyCode.S);
		Host.Seconds(2.5f);
		Kit.Key(KeyCode.E);
		Assert.Equal(1, PlayerPrefs.GetInt("NbPriere"));
		Assert.True(H.GetComponent<characterController>().isPraying);
		Host.Seconds(2);
		Assert.Equal("Joy", H.GetComponent<godController>().getGodState());
		Assert.False(Of<MeshRenderer>("PrayBlock").enabled);
		Assert.False(Of<BoxCollider>("PrayBlock").enabled);
		Assert.False(Of<deathScript>("Pics").enabled);
		Assert.True(Of<lianeController>("LianeC").lockLiane);
		Assert.False(Of<BoxCollider>("EpinesLianeC").enabled);
		Assert.Null(GameObject.Find("Torche"));
		Assert.False(altar.GetComponent<Halo>().enabled);
		Assert.Equal("SolJoie", Of<MeshRenderer>("Sol").material.mainTexture.name);
		Assert.Equal("OeilJoie", Of<MeshRenderer>("Iris").material.mainTexture.name);
		Assert.NotNull(walls.GetComponent<Rigidbody>());
		int arrows = Count("Arrow(Clone)");
		Assert.True(arrows > 0);
		Host.Seconds(2.5f);
		Assert.Equal(arrows, Count("Arrow(Clone)"));
		Assert.True(walls.transform.position.z > 1.5f);
		Assert.False(altar.transform.Find("aura").gameObject.activeSelf);
		Assert.True(altar.transform.position.z > 1);
		Assert.Equal(0.2f, Of<AudioSource>("Music Joy").volume, 3);
		Assert.Equal(0, Of<AudioSource>("Music Anger").volume, 2);
		Assert.True(Of<Light>("Light0").color.g > 0.95f && Of<Light>("Light0").color.r < 0.05f);
		Assert.True(Of<MeshRenderer>("BG_Joy").enabled);
		Assert.Equal(1, Of<MeshRenderer>("BG_Joy").material.color.a);
		Assert.Equal(100, Of<SkinnedMeshRenderer>("Paupiere").GetBlendShapeWeight(0));
		WalkUntil(KeyCode.RightArrow, () => H.transform.position.x > 4.8f);
		Kit.Touch(new Vector3(640, 250, 0), TouchPhase.Ended);
		Host.Step();
		Input.touches = new Touch[0];
		Assert.Equal(2, PlayerPrefs.GetInt("NbPriere"));
		Assert.Empty(Host.Errors);
		// No eye in the level, and joy comes while the anger music still fades in.
		Kit.Level(extra: () =>
		{
			Altar(0);
			GameObject.FindWithTag("Eye").tag = "Untagged";
			H.GetComponent<PrayPlayer>().prayTime = 1;
		});
		Kit.Key(KeyCode.S);
		Kit.Key(KeyCode.E);
		Host.Seconds(3);
		Assert.Equal("Joy", H.GetComponent<godController>().getGodState());
		Assert.Equal(0.2f, Of<AudioSource>("Music Joy").volume, 3);
		Assert.Equal(0, Of<AudioSource>("Music Anger").volume, 3);
		Assert.Empty(Host.Errors);
	}

	// A turn (Z) angers the god: traps armed, launcher firing, vines turned, music, lights, background.
	[Fact]
	public void GodAnger()
	{
		Kit.Level(extra: () =>
		{
			Altar(0);
			Traps();
			H.GetComponent<GestionLight>().ColorAnger1 = new Color(1, 0, 0);
		});
		Kit.Key(KeyCode.Z);
		Assert.Equal("Anger", H.GetComponent<godController>().getGodState());
		Assert.True(Of<deathScript>("Pics").enabled);
		Assert.True(Of<BoxCollider>("Pics").enabled);
		Assert.True(Of<Animation>("LianeC").IsPlaying("ExtendedToLeft")); // up (1,0,0) under gravity up
		Assert.True(Of<BoxCollider>("EpinesLianeC").enabled);
		Assert.False(Of<BoxCollider>("EpinesLianeB").enabled); // up (0,-1,0) under gravity up: extended
		Host.Seconds(2.2f);
		GameObject arrow = GameObject.Find("Arrow(Clone)");
		Assert.True(arrow.transform.position.y > 0.5f && arrow.transform.position.x == -30);
		Assert.Equal(0.2f, Of<AudioSource>("Music Anger").volume, 3);
		Assert.Equal(0, Of<AudioSource>("Music Neutral").volume, 2);
		Assert.True(Of<Light>("Light0").color.r > 0.95f && Of<Light>("Light0").color.g < 0.05f);
		Assert.False(Of<MeshRenderer>("BG_Joy").enabled);
		Assert.Equal(1, Of<MeshRenderer>("BG_Ang").material.color.a);
		Assert.Empty(Host.Errors);
	}

	// A hazard kills the hero; on the ground the death plays out and the level reloads. The
	// restart button reloads at once.
	[Fact]
	public void DeathAndRestart()
	{
		Kit.Level(extra: () => { GameObject d = Kit.Obj("Lave", null, "Untagged", 2, 1); d.Box(1, 2, 2, true); d.Add<deathScript>(); });
		GameObject hero = H;
		characterController c = H.GetComponent<characterController>();
		WalkUntil(KeyCode.RightArrow, () => c.isDead);
		Host.Seconds(1.5f);
		Assert.True(H.transform.Find("WIP_Anim_Idle_01").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dead"));
		Assert.True(H.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(H.transform.Find("WIP_Anim_Idle_01").gameObject.activeSelf);
		Assert.StartsWith("random_mort_", H.audio.clip.name);
		Assert.False(Of<Fade>("Fade").faded);
		Assert.True(Of<GUITexture>("Fade").color.a > 0);
		Assert.Same(hero, H);
		Host.Seconds(0.3f);
		Assert.True(hero == null && H != null);
		Assert.Equal("1_level1", Host.LoadedLevel);
		hero = H;
		Kit.MouseDown(Kit.ScreenOfGui(GameObject.Find("Restart")));
		Assert.True(hero == null && H != null);
		Assert.Empty(Host.Errors);
	}

	// The mask counts NbMasque, flies before the camera, then is destroyed after 3.5 s.
	[Fact]
	public void Mask()
	{
		GameObject m = null;
		Kit.Level(extra: () => m = MaskAt(2));
		WalkUntil(KeyCode.RightArrow, () => PlayerPrefs.GetInt("NbMasque") > 0);
		Assert.Equal(1, PlayerPrefs.GetInt("NbMasque"));
		Assert.Same(Camera.main.transform, m.transform.parent);
		Host.Seconds(0.5f);
		H.transform.position = m.transform.position - new Vector3(0, 1, 0); // touched again in flight
		Host.Step();
		H.transform.position = Vector3.zero;
		Host.Seconds(1.7f);
		Assert.True(Dist(m.transform.localPosition, new Vector3(0, 1.6f, 4)) < 0.01f);
		Assert.False(m.transform.Find("aura").gameObject.activeSelf);
		Host.Seconds(1.4f);
		Assert.True(m == null);
		Assert.Equal(1, PlayerPrefs.GetInt("NbMasque"));
		Assert.Empty(Host.Errors);
	}

	// Through the mask to the exit; E unlocks level 2 and a second later shows the scores;
	// NextLevel loads the next level, MainMenu the menu.
	[Fact]
	public void ExitAndScores()
	{
		GameObject end = null;
		Kit.Level(extra: () => { MaskAt(2); end = End(5); });
		PlayerPrefs.SetInt("NbRotate", 3); // as if turned and prayed on the way
		PlayerPrefs.SetInt("NbPriere", 1);
		WalkUntil(KeyCode.RightArrow, () => end.transform.Find("aura").gameObject.activeSelf);
		Assert.True(end.GetComponentInChildren<Light>().enabled);
		Kit.Hold(KeyCode.E, 40); // held 0.8 s: the scores still come 1 s after the press
		Assert.Equal(2, PlayerPrefs.GetInt("LastLevel"));
		Assert.False(On("Droite"));
		Assert.Equal("Corps", Of<MeshRenderer>("Body").material.mainTexture.name);
		Assert.Null(GameObject.Find("EcranScores"));
		Host.Seconds(0.3f);
		Assert.Equal("03", Number("NbRotations"));
		Assert.Equal("01", Number("NbPrieres"));
		Assert.Equal("Or", Of<MeshRenderer>("Soleil").material.mainTexture.name); // 4 > 3 with the mask
		Assert.Equal(3, PlayerPrefs.GetInt("Score1"));
		Assert.Equal(3, PlayerPrefs.GetInt("1_level1NbRotate"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_level1NbPriere"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mask1"));
		Assert.NotNull(GameObject.Find("mask_part_01"));
		Host.Register("1_level2", () => Kit.Gui("Menu", null, "Untagged", 0.5f, 0.5f).Add<MainMenu>());
		Host.Seconds(2); // the screen slides in
		Kit.Click(GameObject.Find("NextLevel")); // a collider under the full-screen Fade
		Assert.Equal("1_level2", Host.LoadedLevel);
		Kit.Click(GameObject.Find("Menu"));
		Assert.Equal("menu principal", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	// Escape pauses (play buttons hidden, pause menu shown, no walking or turning), Resume
	// resumes, the pause button pauses, and Escape then loads the menu.
	[Fact]
	public void PauseAndResume()
	{
		Kit.Level(extra: () => Altar(0));
		ButtonOrientation b = Of<ButtonOrientation>("Boutons");
		Kit.Key(KeyCode.Escape);
		Assert.True(b.EnPause);
		Assert.False(On("Gauche") || On("Droite") || On("Saut") || On("Restart") || On("Pause"));
		Assert.True(On("Resume") && On("Menu"));
		Kit.Hold(KeyCode.RightArrow, 20);
		Kit.Key(KeyCode.Z);
		Assert.Equal(0, H.transform.position.x, 3);
		Assert.Equal(0, H.GetComponent<gravityController>().currGrav);
		Kit.Click(GameObject.Find("Resume"));
		Assert.False(b.EnPause);
		Assert.True(On("Gauche") && On("Pause"));
		Assert.False(On("Resume") || On("Menu"));
		Kit.Click(GameObject.Find("Pause"));
		Assert.True(b.EnPause);
		Kit.Key(KeyCode.Escape);
		Assert.Equal("menu principal", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	// The camera follows the hero up to the right edge, a drag moves it and it stays, a pinch
	// zooms within -20..-5, the backgrounds stay behind it.
	[Fact]
	public void CameraFollowsDragsZooms()
	{
		Kit.Level(extra: () => GameObject.Find("RightEdge").transform.position = new Vector3(4, 0, 0));
		Transform cam = Camera.main.transform;
		Kit.Hold(KeyCode.RightArrow, 50);
		Host.Step(30);
		Assert.Equal(H.transform.position.x, cam.position.x, 1);
		Assert.Equal(2, cam.position.y, 1);
		Kit.Hold(KeyCode.RightArrow, 60);
		Host.Step(30);
		Assert.True(H.transform.position.x > 6 && cam.position.x < 4.1f, cam.position + " " + H.transform.position);
		float x = cam.position.x;
		for (int i = 0; i < 20; i++)
		{
			Input.touches = new[] { new Touch { position = new Vector2(640, 250), deltaPosition = new Vector2(10, 0), phase = TouchPhase.Moved } };
			Host.Step();
		}
		Input.touches = new Touch[0];
		Host.Step(10);
		Assert.InRange(cam.position.x, x - 4.5f, x - 3.5f); // 0.3 a frame after 0.1 s
		Pinch(1200, TouchPhase.Began);
		Pinch(0, TouchPhase.Moved);
		Assert.Equal(-20, cam.position.z, 3);
		Pinch(1200, TouchPhase.Moved);
		Assert.Equal(-5, cam.position.z, 3);
		Pinch(1000, TouchPhase.Moved);
		Assert.Equal(-9, cam.position.z, 3);
		Input.touches = new Touch[0];
		Host.Step();
		Assert.True(Dist(GameObject.Find("BG_Ntr").transform.position, cam.position + new Vector3(0, 0, 44.99f)) < 0.001f);
		Assert.Empty(Host.Errors);
	}

	// A platform carries the hero, takes a trigger's direction, turns back on the floor; in a boss
	// level it bounces off the boss from above, and from below only with CheckUp.
	[Fact]
	public void MovingPlatforms()
	{
		movingPlateformController p = null;
		Kit.Level(extra: () =>
		{
			H.transform.position = new Vector3(0, 2, 0);
			GameObject parent = Kit.Obj("Plateformes");
			p = Platform(parent, 0, 1.5f, Vector3.right, false);
			p.gameObject.layer = Kit.Layer("Ground");
			p.gameObject.Add<MeshRenderer>();
			GameObject t = Kit.Obj("Virage", parent, "ChangeDirection", 6, 1.5f);
			t.Box(1, 1, 1, true);
			t.Add<triggerMovingPlateform>().newDirection = Vector3.down;
		});
		Host.Step(30);
		Assert.Same(p.transform, H.transform.parent);
		Assert.True(H.transform.position.x > 1.5f, "" + H.transform.position);
		Host.Step(15);
		Assert.Equal(Vector3.down, p.direction);
		Assert.InRange(p.transform.position.x, 3.9f, 4.1f);
		Host.Step(30);
		Assert.Equal(Vector3.up, p.direction);
		movingPlateformController below = null, above = null;
		Kit.Level(extra: () =>
		{
			GameObject boss = Kit.Obj("Boss", null, "Boss", 10, 5);
			boss.Box(4, 2, 2);
			boss.Add<BossController>();
			below = Platform(null, 10, 2, Vector3.up, true);
			above = Platform(null, 10, 8, Vector3.down, true);
		});
		Host.Step(40);
		Assert.Equal(Vector3.up, above.direction);
		Assert.Equal(Vector3.up, below.direction);
		Of<BossController>("Boss").CheckUp = true;
		Host.Step(2);
		Assert.Equal(Vector3.down, below.direction);
		Assert.Empty(Host.Errors);
		// The left foot on a ledge, the right on a platform: the platform carries the hero.
		movingPlateformController carrier = null;
		Kit.Level(extra: () =>
		{
			Ground("Rebord", -1.5f, 0.75f, 3, 0.5f);
			carrier = Platform(Kit.Obj("Plateformes"), 1.55f, 0.75f, Vector3.right, false);
			carrier.gameObject.layer = Kit.Layer("Ground");
			carrier.gameObject.Add<MeshRenderer>();
			carrier.speed = 0.2f;
			H.transform.position = new Vector3(0, 1, 0);
		});
		Host.Step(5);
		Assert.Same(carrier.transform, H.transform.parent);
		Assert.Empty(Host.Errors);
	}

	// GestionEcranScores in 1_level1 (reference 1+2 with the mask, 1+0 without): more than twice is
	// bronze, 1.5 times silver, once gold, else diamond with the mask, gold without. The best score is kept
	// and the counts are saved only with it, and only when lower.
	[Fact]
	public void ScoreRules()
	{
		Kit.Level(extra: () => End(0));
		Assert.Equal("Argent", Scores(5, 0, 1));
		Assert.Equal("Bronze", Scores(7, 0, 1));
		Assert.Equal(2, PlayerPrefs.GetInt("Score1"));
		Assert.Equal(5, PlayerPrefs.GetInt("1_level1NbRotate"));
		Assert.Equal("Or", Scores(3, 1, 1));
		Assert.Equal(3, PlayerPrefs.GetInt("Score1"));
		Assert.Equal(3, PlayerPrefs.GetInt("1_level1NbRotate"));
		Assert.Equal(0, PlayerPrefs.GetInt("1_level1NbPriere"));
		Assert.Equal("Diamant", Scores(2, 1, 1));
		Assert.Equal("Diamant", Scores(3, 0, 1)); // equal score, more turns: not saved
		Assert.Equal("Bronze", Scores(3, 0, 0)); // 3 > 2*1 without the mask
		Assert.Equal("Or", Scores(0, 1, 0));
		Assert.Equal(4, PlayerPrefs.GetInt("Score1"));
		Assert.Equal(2, PlayerPrefs.GetInt("1_level1NbRotate"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mask1"));
		Assert.Empty(Host.Errors);
	}

	// winController: a tap at the exit unlocks the level after this one, never lowering LastLevel.
	[Fact]
	public void UnlockRules()
	{
		Assert.Equal(4, Unlock("1_level3", 3));
		Assert.Equal(7, Unlock("1_level3", 7));
		Assert.Equal(17, Unlock("2_level1", 16));
		Assert.Empty(Host.Errors);
	}

	// gravityController: before a turn the hero is lifted along its up 2 for the opposite side, 0.5 for a
	// quarter turn, 0 for the same side.
	[Fact]
	public void LiftRules()
	{
		Kit.Level(extra: Room);
		Assert.Equal(0, Lift(KeyCode.S), 2);
		Assert.Equal(2, Lift(KeyCode.Z), 2);
		Host.Step(80);
		Assert.Equal(1, H.GetComponent<gravityController>().currGrav);
		Assert.Equal(0.5f, Lift(KeyCode.D), 2);
		Assert.Empty(Host.Errors);
	}

	// characterCollision: a ceiling on both P1 and P4, or walls on both sides, reloads the level; one alone does not.
	[Fact]
	public void CrushRules()
	{
		Assert.True(Builds(() => Ground("Plafond", 0, 2.3f, 4, 1)) > 2);
		Assert.True(Builds(() => { Ground("MurG", -1.1f, 1, 1, 2); Ground("MurD", 1.1f, 1, 1, 2); }) > 2);
		Assert.Equal(1, Builds(() => Ground("Plafond", -1, 2.3f, 1.6f, 1)));
		Assert.Equal(1, Builds(() => Ground("MurG", -1.1f, 1, 1, 2)));
		Assert.Empty(Host.Errors);
	}

	// Holds a key until done, at most 300 frames.
	static void WalkUntil(KeyCode key, Func<bool> done)
	{
		Input.Press(key);
		for (int i = 0; i < 300 && !done(); i++) Host.Step();
		Input.Release(key);
		Assert.True(done());
	}

	static int Count(string name)
	{
		return Array.FindAll((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), g => g.name == name).Length;
	}

	static void Pinch(float gap, TouchPhase phase)
	{
		Input.touches = new[] { new Touch { position = new Vector2(640 - gap / 2, 250), phase = phase }, new Touch { position = new Vector2(640 + gap / 2, 250), phase = phase } };
		Host.Step();
	}

	static string Number(string group)
	{
		Transform g = GameObject.Find(group).transform;
		return g.Find("Chiffre1").GetComponent<SpriteRenderer>().sprite.name + g.Find("Chiffre2").GetComponent<SpriteRenderer>().sprite.name;
	}

	// Ground under "Level", as godController retextures it.
	static GameObject Ground(string name, float x, float y, float w, float h)
	{
		GameObject g = Kit.Obj(name, GameObject.Find("Level"), "Untagged", x, y, 0, Kit.Layer("Ground"));
		g.Box(w, h, 2);
		g.Add<MeshRenderer>();
		return g;
	}

	static GameObject Altar(float x, float w = 2, float h = 3)
	{
		GameObject a = Kit.Obj("Autel", null, "Altar", x, h / 2);
		a.Box(w, h, 2, true);
		return a;
	}

	// A closed room 6 by 6 on the floor, all of it an altar.
	static void Room()
	{
		Ground("Plafond", 0, 6.5f, 8, 1);
		Ground("MurG", -3.5f, 3, 1, 8);
		Ground("MurD", 3.5f, 3, 1, 8);
		Altar(0, 6, 6);
	}

	static CapsuleCollider Spike(float x, float angle)
	{
		GameObject p = Kit.Obj("Pics", null, "Untagged", x, 10);
		p.transform.localEulerAngles = new Vector3(0, 0, angle);
		return Kit.Obj("Pic", p, "Spike").Add<CapsuleCollider>();
	}

	// A pray block, a trap block with its spikes off, an arrow launcher and two vines: C up along x, B upside down.
	static void Traps()
	{
		GameObject b = Kit.Obj("PrayBlock", null, "prayBlock", -20, 5);
		b.Box();
		b.Add<MeshRenderer>();
		b.Add<blockController>();
		GameObject spikes = Kit.Obj("Pics", Kit.Obj("TrapBlock", null, "rotateBlock", -20, 10));
		spikes.transform.parent.gameObject.Add<blockController>();
		spikes.Box(1, 1, 1, true).enabled = false;
		spikes.Add<deathScript>().enabled = false;
		GameObject arrow = Kit.Obj("Arrow", null, "Untagged", -40, 0);
		arrow.Add<Rigidbody>().useGravity = false;
		Kit.Obj("Launcher", null, "ArrowLauncher", -30, 0).Add<blockController>().arrow = arrow;
		foreach (string v in new[] { "LianeC", "LianeB" })
		{
			GameObject vine = Kit.Obj(v, null, "Ronce", v == "LianeC" ? -50 : -60, 0);
			vine.transform.localEulerAngles = new Vector3(0, 0, v == "LianeC" ? -90 : 180);
			vine.Add<Animation>();
			GameObject e = Kit.Obj("Epines" + v, vine);
			e.Box(1, 1, 1, true);
			e.Add<deathScript>();
			vine.Add<lianeController>();
		}
	}

	static GameObject MaskAt(float x)
	{
		GameObject m = Kit.Obj("Masque", null, "Untagged", x, 1);
		m.Box(0.5f, 0.5f, 0.5f, true);
		Kit.Obj("aura", m).SetActive(false);
		m.Add<maskController>();
		return m;
	}

	// The exit "End": trigger, aura, a torch to light, a body to retexture.
	static GameObject End(float x)
	{
		GameObject e = Kit.Obj("End", null, "Untagged", x, 1);
		e.Box(2, 2, 2, true);
		Kit.Obj("aura", e).SetActive(false);
		GameObject t = Kit.Obj("TestTorche", Kit.Obj("AltarTorch", Kit.Obj("Torches", e)));
		t.Add<ParticleSystem>().enableEmission = false;
		t.Add<Light>().enabled = false;
		Kit.Obj("Body", e).Add<MeshRenderer>();
		winController w = e.Add<winController>();
		w.nextLevel = "1_level2";
		w.TextureBody = new Texture2D(1, 1) { name = "Corps" };
		return e;
	}

	// A platform without gravity; in a boss level its box is on its first child.
	static movingPlateformController Platform(GameObject parent, float x, float y, Vector3 direction, bool child)
	{
		GameObject p = Kit.Obj("Plateforme", parent, "MovingPlateform", x, y);
		Rigidbody r = p.Add<Rigidbody>();
		r.useGravity = false;
		r.mass = 100;
		(child ? Kit.Obj("Bloc", p) : p).Box(3, 0.5f, 2);
		movingPlateformController m = p.Add<movingPlateformController>();
		m.direction = direction;
		return m;
	}

	// Reloads the level, sets the counts, confirms at the exit (End on the hero) and returns the medal.
	static string Scores(int rot, int pri, int mask)
	{
		Host.Load(Host.LoadedLevel);
		Host.Step();
		PlayerPrefs.SetInt("NbRotate", rot);
		PlayerPrefs.SetInt("NbPriere", pri);
		PlayerPrefs.SetInt("NbMasque", mask);
		Kit.Key(KeyCode.E);
		Host.Seconds(1.1f);
		return Of<MeshRenderer>("Soleil").material.mainTexture.name;
	}

	static int Unlock(string level, int last)
	{
		Kit.Level(level, () => { PlayerPrefs.SetInt("LastLevel", last); End(0); });
		Kit.Touch(new Vector3(640, 250, 0), TouchPhase.Stationary);
		Host.Step(40); // a finger kept down 0.8 s: the scores still come 1 s after it landed
		Input.touches = new Touch[0];
		Host.Seconds(0.3f);
		Assert.NotNull(GameObject.Find("EcranScores"));
		return PlayerPrefs.GetInt("LastLevel");
	}

	// Turns with the key (read in a frame, handled at the next physics step) and returns the move along the former up.
	static float Lift(KeyCode key)
	{
		Vector3 up = H.transform.up, p = H.transform.position;
		Kit.Key(key);
		return Vector3.Dot(H.transform.position - p, up);
	}

	// Builds of the level with extra during its first four frames: more than one when it reloads.
	static int Builds(Action extra)
	{
		int n = 0;
		Kit.Level(extra: () => { n++; extra(); });
		Host.Step(3);
		return n;
	}
}
