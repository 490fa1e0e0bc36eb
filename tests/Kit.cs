/*
 * Builds test scenes from plain GameObjects and feeds simulated input to them. Play resets Host,
 * clears PlayerPrefs unless saved data is wanted, registers a build callback under a level name
 * and loads it. Menu and Level only hand Play a builder that creates the menu or level hierarchy
 * and then runs the caller's extra setup. The input helpers set mouse, key or touch state on
 * Input, and all of them except Touch then call Host.Step. Hero is shared static state that
 * BuildLevel sets and the tests read after each load.
 */
using System;
using UnityEngine;

// Scene building and input for the tests: objects named, tagged and placed as the scripts look them up.
static class Kit
{
	/// <summary>
	/// Assigned only in BuildLevel, so it is replaced on every level build, reloads included, and
	/// keeps the last level's hero while a menu scene is loaded.
	/// </summary>
	public static GameObject Hero;

	/// <summary>
	/// LayerMask.NameToLayer returns -1 for a name that is not a defined layer.
	/// </summary>
	public static int Layer(string name) { return LayerMask.NameToLayer(name); }

	public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.layer = layer;
		// The parent is set before localPosition, so x, y and z are relative to the parent, or
		// world coordinates when there is none.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static BoxCollider Box(this GameObject go, float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	public static GameObject Gui(string name, GameObject parent, string tag, float x, float y, float w = 0.1f, float h = 0.1f, int layer = 0)
	{
		GameObject go = Obj(name, parent, tag, x, y, 0, layer);
		// A GUITexture takes its on-screen size from the transform scale, so w and h are fractions
		// of the screen.
		go.transform.localScale = new Vector3(w, h, 1);
		go.Add<GUITexture>();
		return go;
	}

	/// <summary>
	/// Samples are seconds * 1000 at 1000 Hz in one channel, so the clip lasts the given time: 60
	/// gives 60000 samples, 60 s.
	/// </summary>
	public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false); }

	public static Sprite[] Digits()
	{
		Sprite[] s = new Sprite[10];
		// Entry i gets a 1x1 texture named with its digit, "0" to "9", so the array index is the
		// digit shown.
		for (int i = 0; i < 10; i++) s[i] = Sprite.Create(new Texture2D(1, 1) { name = "" + i }, new Rect(0, 0, 1, 1), Vector2.zero);
		return s;
	}

	// A fresh game whose first scene is built by build: no saved data, unless saved asks for what
	// the last save wrote.
	public static void Play(string level, Action build, bool saved = false)
	{
		// Reset comes first so the previous test's registrations and scene do not carry over.
		Host.Reset();
		if (!saved) PlayerPrefs.DeleteAll();
		// Register must precede Load so the level name has a builder; the final Step lets the new
		// scene run once before the test acts.
		Host.Register(level, build);
		Host.Load(level);
		Host.Step();
	}

	public static Vector3 ScreenOf(Vector3 world)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(world);
		// Viewport 0..1 scaled to pixels, depth dropped: viewport (0.5, 0.25) on an 800x600 screen
		// gives (400, 150).
		return new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
	}

	public static Vector3 ScreenOfGui(GameObject gui)
	{
		// The position is used directly as viewport coordinates; this matches the screen only
		// while GUI parents such as HUD and Boutons stay at the origin unscaled.
		Vector3 p = gui.transform.position;
		return new Vector3(p.x * Screen.width, p.y * Screen.height, 0);
	}

	public static void MouseDown(Vector3 screen)
	{
		// The position is set before the press so the press frame already reads the right spot;
		// the button stays down until MouseUp.
		Input.mousePosition = screen;
		Input.Press(KeyCode.Mouse0);
		Host.Step();
	}

	public static void MouseUp()
	{
		Input.Release(KeyCode.Mouse0);
		Host.Step();
	}

	public static void Click(Vector3 screen)
	{
		MouseDown(screen);
		MouseUp();
	}

	/// <summary>
	/// Objects with a GUITexture are clicked at their viewport position, all others through
	/// Camera.main's projection.
	/// </summary>
	public static void Click(GameObject go) { Click(go.GetComponent<GUITexture>() ? ScreenOfGui(go) : ScreenOf(go.transform.position)); }

	public static void Key(KeyCode key, int frames = 1)
	{
		// Unlike Hold, the release also gets a step, so the key-up is seen before Key returns.
		Input.Press(key);
		Host.Step(frames);
		Input.Release(key);
		Host.Step();
	}

	public static void Touch(Vector3 screen, TouchPhase phase)
	{
		// No Step here, and the touch stays in Input.touches until the caller replaces it.
		Input.touches = new[] { new Touch { position = screen, phase = phase } };
	}

	// The main menu, "menu principal": camera, pages, buttons on them, clan page.
	public static void Menu(Action extra = null, bool saved = false)
	{
		// extra runs inside the same builder after BuildMenu, so it can find and change menu
		// objects, and it runs again on every rebuild of that level.
		Play("menu principal", () => { BuildMenu(); if (extra != null) extra(); }, saved);
	}

	static void BuildMenu()
	{
		GameObject cam = Obj("Main Camera", null, "MainCamera", 0, 0, -10);
		cam.Add<Camera>();
		cam.Add<GUILayer>();
		cam.Add<AudioSource>().clip = Clip("bruitage", 60);
		Obj("Music", cam).Add<AudioSource>().clip = Clip("musique", 60);
		Obj("Music2", cam).Add<AudioSource>();
		GameObject mur = Obj("MurFR", null, "Untagged", 0, 0, 5);
		Obj("Mur_Interface_Entier", mur);
		Obj("Mur_Interface_Entier", Obj("MurEN", null, "Untagged", 0, 0, 5));
		GameObject principal = Obj("MenuPrincipal");
		GameObject options = Obj("MenuOptions", null, "Untagged", 20, 0, 0);
		GameObject selectionNiveau = Obj("SelectionNiveau", null, "Untagged", 0, 0, 0);
		GameObject selection = Obj("MenuSelection", selectionNiveau, "Untagged", 40, 0, 0);
		// Created inactive, so GameObject.Find does not see it until something activates it.
		Obj("MenuTuto", selectionNiveau, "Untagged", 40, 10, 0).SetActive(false);
		GameObject volume = Obj("MenuVolume", null, "Untagged", 20, 20, 0);
		GameObject galerie = Obj("MenuGalerie", null, "Untagged", 20, -20, 0);
		GameObject credits = Obj("MenuCredits", null, "Untagged", 0, 20, 0);
		GameObject clan = Obj("MenuClan", null, "Untagged", 60, 0, 0);
		GameObject bonus = Obj("MenuBonus", null, "Untagged", 60, 20, 0);
		Buttons(principal, "Continuer", "Nouvelle Partie", "Options", "Credits", "Quitter");
		Buttons(options, "Volume", "Galerie", "RetourOptionsMenu", "stfr", "sten", "stoff", "GravAuto", "GravManu", "Facebook", "ResetCache");
		Buttons(selection, "Clan", "RetourSelectionMenu", "Tutoriel1", "Tutoriel2", "Tutoriel3", "Tutoriel4", "JouerTuto");
		Buttons(volume, "RetourVolumeOptions");
		Buttons(credits, "RetourCreditsMenu");
		Buttons(galerie, "RetourGalerieOptions", "Galerie1", "Galerie2", "Galerie3");
		Buttons(clan, "Jouer", "RetourClanSelection", "NextLevel", "PrevLevel", "GRP_auk", "GRP_chef");
		Buttons(bonus, "Jouer", "RetourBonusClan", "arc_v1", "arc_v2", "arc_v3", "arc_v4", "arc_v5");
		Obj("rock01", Obj("tableau", galerie, "Untagged", 0, 3, 0)).Add<MeshRenderer>();
		GameObject texte = Obj("tableau_texte", galerie, "Untagged", 3, 3, 0);
		texte.Box();
		Obj("NumGalerie", texte).Add<TextMesh>();
		Obj("Titre", texte).Add<TextMesh>();
		// Added after the pages exist, so the script's Awake, which AddComponent runs at once,
		// already finds them.
		script_camera_menu menu = cam.Add<script_camera_menu>();
		for (int i = 0; i < 3; i++)
		{
			// Indexing assumes the component's two arrays already hold at least three slots; each
			// text object is named after its TexteGalerie entry and starts hidden.
			menu.TexteGalerie[i] = "Texte" + (i + 1);
			menu.TexGalerie[i] = new Texture2D(1, 1) { name = "Tableau" + (i + 1) };
			Obj(menu.TexteGalerie[i], texte).SetActive(false);
		}
		BuildClan(clan);
		BuildBonus(bonus);
	}

	/// <summary>
	/// Shared by every Buttons call and reset at its start, so each page lays out from its first
	/// slot.
	/// </summary>
	static int column;

	// Named box colliders on a page, side by side, each with its darker child hidden.
	static void Buttons(GameObject page, params string[] names)
	{
		column = 0;
		foreach (string n in names)
		{
			// Eight slots per row: x = -4 + column % 8 and y = 1.8 - 1.2 * row. The first button
			// sits at (-4, 1.8); the tenth (column 9) at (-3, 0.6).
			GameObject b = Obj(n, page, "Untagged", -4 + (column % 8), 3 - 1.2f * (column / 8) - 1.2f, 0);
			b.Box(0.8f, 0.8f, 0.2f);
			Obj("button_darker_tex_v1", b).SetActive(false);
			column++;
		}
	}

	static void BuildClan(GameObject clan)
	{
		Obj("Masque", clan);
		foreach (string group in new[] { "Level", "NbRotations", "NbPrieres" })
		{
			GameObject g = Obj(group, clan);
			Obj("Chiffre1", g).Add<SpriteRenderer>();
			Obj("Chiffre2", g).Add<SpriteRenderer>();
		}
		foreach (string medal in new[] { "01_Score_Bronze", "02_Score_Argent", "03_Score_Or", "04_Score_Diamant" })
			Obj(medal, clan).SetActive(false);
		// GRP_auk comes from the earlier Buttons(clan, ...) call; building the clan page first
		// would make Find return null here.
		GameObject auk = clan.transform.Find("GRP_auk").gameObject;
		Obj("auk_body", auk).Add<MeshRenderer>();
		for (int i = 1; i <= 9; i++)
		{
			// Nine groups named GRP_pnj01 to GRP_pnj09, spaced one unit apart from x = -4 to 4.
			GameObject pnj = Obj("GRP_pnj0" + i, clan, "Untagged", -4 + i - 1, -3, 0);
			pnj.Box(0.8f, 0.8f, 0.2f);
			Obj("Body", pnj).Add<MeshRenderer>();
			Obj("Cape", pnj).Add<MeshRenderer>();
			Obj("mask_part_0" + i, clan, "Untagged", -4 + i - 1, -4, 0).Add<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
			Obj("mask_selection_part_0" + i, clan, "Untagged", -4 + i - 1, -5, 0).Add<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
		}
		// These scripts are added last so the digit groups, medals and masks already exist when
		// they wake.
		clan.Add<ChoixLevel>().spriteNb = Digits();
		clan.Add<ClanTextures>();
		clan.Add<MaskTextures>();
	}

	static void BuildBonus(GameObject bonus)
	{
		GameObject level = Obj("Level", bonus);
		Obj("Chiffre1", level).Add<SpriteRenderer>();
		bonus.Add<ChoixLevelBonus>().spriteNb = Digits();
	}

	// A level: the hero on the ground, its camera with music and score screen, the HUD buttons, the
	// god's lights and backgrounds, the eye and the fade.
	public static void Level(string name = "1_level1", Action extra = null)
	{
		Play(name, () => { BuildLevel(); if (extra != null) extra(); });
	}

	static void BuildLevel()
	{
		int ground = Layer("Ground");
		GameObject level = Obj("Level");
		// The floor's top face is at y = 0: centre -0.5, height 1.
		GameObject floor = Obj("Sol", level, "Untagged", 0, -0.5f, 0, ground);
		floor.Box(60, 1, 2);
		floor.Add<MeshRenderer>();

		Hero = Obj("Hero", null, "Player");
		Hero.Add<Rigidbody>();
		BoxCollider box = Hero.Box(0.8f, 2, 0.8f);
		// With the centre raised by 1, the 2-unit box spans y 0 to 2 above the pivot, so the hero
		// stands on the floor at y = 0.
		box.center = new Vector3(0, 1, 0);
		Hero.Add<AudioSource>();
		Obj("GroundCheckLeft", Hero, "Untagged", -0.3f, 0, 0);
		Obj("GroundCheckRight", Hero, "Untagged", 0.3f, 0, 0);
		GameObject checks = Obj("Checks", Hero);
		foreach (string side in new[] { "LL", "L", "R", "RR" })
		{
			// Horizontal offsets per side: LL -1.2, L -0.7, R 0.7, RR 1.2.
			float x = side == "LL" ? -1.2f : side == "L" ? -0.7f : side == "R" ? 0.7f : 1.2f;
			Obj(side + "1Check", checks, "Untagged", x, 0.2f, 0);
			// Numbers 1 to 4 are not in height order: 1 at 0.2, 3 at 0.5, 4 at 1.0, 2 at 1.5.
			Obj(side + "2Check", checks, "Untagged", x, 1.5f, 0);
			Obj(side + "3Check", checks, "Untagged", x, 0.5f, 0);
			Obj(side + "4Check", checks, "Untagged", x, 1.0f, 0);
		}
		// P1 to P4 are the body's corners: P1 top left, P2 bottom left, P3 bottom right, P4 top
		// right.
		Obj("P1Check", checks, "Untagged", -0.3f, 1.9f, 0);
		Obj("P2Check", checks, "Untagged", -0.3f, 0.2f, 0);
		Obj("P3Check", checks, "Untagged", 0.3f, 0.2f, 0);
		Obj("P4Check", checks, "Untagged", 0.3f, 1.9f, 0);
		Obj("WIP_Anim_Idle_01", Hero, "Anim").Add<Animator>();
		Obj("Particles", Hero).Add<ParticleSystem>().enableEmission = false;
		Obj("Cape", Hero).Add<InteractiveCloth>();

		GameObject cam = Obj("Main Camera", null, "MainCamera", 0, 2, -10);
		cam.Add<Camera>();
		cam.Add<GUILayer>();
		foreach (string state in new[] { "Neutral", "Joy", "Anger" })
			Obj("Music " + state, cam).Add<AudioSource>().clip = Clip(state, 60);
		cam.Add<GestionMusiques>();
		cameraController follow = cam.Add<cameraController>();
		follow.target = Hero.transform;
		// The edges sit 100 units out, so they do not limit the follow unless a test moves one.
		follow.leftEdge = Obj("LeftEdge", level, "Untagged", -100).transform;
		follow.rightEdge = Obj("RightEdge", level, "Untagged", 100).transform;
		follow.upEdge = Obj("UpEdge", level, "Untagged", 0, 100).transform;
		follow.downEdge = Obj("DownEdge", level, "Untagged", 0, -100).transform;
		BuildScores(cam);

		GameObject hud = Obj("HUD");
		GameObject boutons = Obj("Boutons", hud, "Boutons");
		int left = Layer("LandscapeLeft");
		Gui("Gauche", boutons, "BoutonGauche", 0.1f, 0.1f, 0.1f, 0.1f, left).Add<Button>();
		Gui("Droite", boutons, "BoutonDroit", 0.25f, 0.1f, 0.1f, 0.1f, left).Add<Button>();
		Gui("Saut", boutons, "BoutonSaut", 0.9f, 0.1f, 0.1f, 0.1f, left).Add<Button>();
		Gui("Restart", boutons, "BoutonRestart", 0.9f, 0.9f, 0.1f, 0.1f, left).Add<restartController>();
		Gui("Pause", boutons, "BoutonPause", 0.1f, 0.9f, 0.1f, 0.1f, left).Add<Pause>();
		Gui("Resume", boutons, "BoutonResume", 0.5f, 0.6f, 0.1f, 0.1f, left).Add<Pause>();
		Gui("Menu", boutons, "BoutonMainMenu", 0.5f, 0.4f, 0.1f, 0.1f, left).Add<MainMenu>();
		Gui("Skip", boutons, "BoutonSkip", 0.75f, 0.5f, 0.1f, 0.1f, left).Add<Skip>();
		// Only Resume, Menu and Skip start hidden.
		foreach (string hidden in new[] { "Resume", "Menu", "Skip" }) boutons.transform.Find(hidden).guiTexture.enabled = false;
		boutons.Add<ButtonOrientation>();
		Gui("DeadZone", hud, "Untagged", 0.15f, 0.1f, 0.3f, 0.2f);
		GameObject fade = Gui("Fade", null, "Untagged", 0.5f, 0.5f, 1, 1);
		// Gui placed it at z 0; z -5 is set afterwards, with x and y kept as viewport centre.
		fade.transform.position = new Vector3(0.5f, 0.5f, -5);
		fade.Add<Fade>();

		GameObject lights = Obj("Lights");
		for (int i = 0; i < 3; i++) Obj("Light" + i, lights).Add<Light>();
		foreach (string bg in new[] { "BG_Joy", "BG_Ntr", "BG_Ang" }) Obj(bg).Add<MeshRenderer>();
		GameObject eye = Obj("Eye", null, "Eye", 0, 5, 3);
		eye.Box();
		Obj("Paupiere", eye).Add<SkinnedMeshRenderer>();
		eye.Add<eyeController>();

		// The hero's scripts come last, so the camera, HUD, lights and eye exist when their Awake
		// runs.
		Hero.Add<characterController>();
		Hero.Add<characterCollision>();
		Hero.Add<gravityController>();
		Hero.Add<PrayPlayer>();
		Hero.Add<godController>();
		Hero.Add<GestionLight>();
		Hero.Add<clothController>();
	}

	// The score screen under the camera, hidden until the level is won, with its NextLevel button.
	static void BuildScores(GameObject cam)
	{
		// Local z 4 under the camera; NextLevel, at local z 4 under this, ends up 8 units in front
		// of the camera.
		GameObject scores = Obj("EcranScores", cam, "Untagged", 0, 0, 4);
		GameObject masks = Obj("MasqueDevant", scores);
		for (int i = 1; i <= 9; i++) Obj("mask_part_0" + i, masks).SetActive(false);
		foreach (string group in new[] { "NbRotations", "NbPrieres" })
		{
			GameObject g = Obj(group, scores);
			Obj("Chiffre1", g).Add<SpriteRenderer>();
			Obj("Chiffre2", g).Add<SpriteRenderer>();
		}
		Obj("Soleil", scores).Add<MeshRenderer>();
		GameObject next = Obj("NextLevel", scores, "Untagged", 1.5f, -1, 4);
		next.Box(0.8f, 0.4f, 0.2f);
		next.Add<NextLevel>();
		GestionEcranScores screen = scores.Add<GestionEcranScores>();
		screen.spriteNb = Digits();
		screen.SoleilBronze = new Texture2D(1, 1) { name = "Bronze" };
		screen.SoleilArgent = new Texture2D(1, 1) { name = "Argent" };
		screen.SoleilOr = new Texture2D(1, 1) { name = "Or" };
		screen.SoleilDiamant = new Texture2D(1, 1) { name = "Diamant" };
		// Deactivated only after the component is added and its fields set, so GestionEcranScores
		// has woken once already, and GameObject.Find cannot see the screen until it is shown.
		scores.SetActive(false);
	}

	// Holds a key for the given frames while stepping.
	public static void Hold(KeyCode key, int frames)
	{
		// No step follows the release, so the key-up is only seen at the caller's next step.
		Input.Press(key);
		Host.Step(frames);
		Input.Release(key);
	}
}
