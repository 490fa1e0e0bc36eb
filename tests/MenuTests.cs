using System;
using UnityEngine;
using Xunit;

// The menus, played through the game's scripts with clicks, keys and frames.
public class MenuTests
{
	[Fact]
	public void PagesSlideEscapeBackAndQuit()
	{
		Kit.Menu(Progress);
		Click("Options");
		Host.Step(11);
		Assert.InRange(Cam.x, 8f, 12f); // about halfway at 0.26 s
		Assert.True(On("Options/button_darker_tex_v1"));
		Host.Step(13);
		At("MenuOptions"); // there at 0.52 s
		Assert.False(On("Options/button_darker_tex_v1")); // darker for 0.4 s only
		string[] route = { "Volume", "RetourVolumeOptions", "Galerie", "RetourGalerieOptions", "RetourOptionsMenu", "Credits",
			"RetourCreditsMenu", "Continuer", "Clan", "GRP_auk", "RetourBonusClan", "RetourClanSelection", "RetourSelectionMenu" };
		string[] pages = { "MenuVolume", "MenuOptions", "MenuGalerie", "MenuOptions", "MenuPrincipal", "MenuCredits",
			"MenuPrincipal", "MenuSelection", "MenuClan", "MenuBonus", "MenuClan", "MenuSelection", "MenuPrincipal" };
		for (int i = 0; i < route.Length; i++)
		{
			Go(route[i]);
			At(pages[i]);
		}
		// Escape goes back the way it came: Volume, Options, main page, then quits.
		Go("Options", "Volume");
		foreach (string page in new[] { "MenuOptions", "MenuPrincipal" })
		{
			Kit.Key(KeyCode.Escape);
			Host.Seconds(0.5f);
			At(page);
		}
		Assert.False(Host.QuitRequested);
		Kit.Key(KeyCode.Escape);
		Assert.True(Host.QuitRequested);
		Host.QuitRequested = false;
		Click("Quitter");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OptionsSubtitlesGravityFacebookReset()
	{
		Kit.Menu(() =>
		{
			PlayerPrefs.SetString("ST", "EN");
			F("MurEN/Mur_Interface_Entier").SetActive(false);
		});
		Assert.True(Wall("MurEN") && !Wall("MurFR")); // saved language's wall at start
		Go("Options");
		foreach (string[] c in new[] { new[] { "stfr", "FR" }, new[] { "sten", "EN" }, new[] { "stoff", "OFF" } })
		{
			Click(c[0]);
			Assert.Equal(c[1], PlayerPrefs.GetString("ST"));
			Assert.Equal(c[1] == "EN", Wall("MurEN"));
			Assert.Equal(c[1] != "EN", Wall("MurFR"));
		}
		Click("GravManu");
		Assert.Equal("Manu", PlayerPrefs.GetString("Grav"));
		Click("GravAuto");
		Assert.Equal("Auto", PlayerPrefs.GetString("Grav"));
		Click("Facebook");
		Assert.Equal("https://www.facebook.com/SamplePage?fref=ts", Host.OpenedURL);
		// The choice is saved when the game quits and read back at the next start.
		Click("sten");
		Go("RetourOptionsMenu");
		Click("Quitter");
		Kit.Menu(saved: true);
		Assert.Equal("EN", PlayerPrefs.GetString("ST"));
		Go("Options");
		Click("ResetCache");
		Assert.False(PlayerPrefs.HasKey("Grav"));
		Assert.Equal("FR", PlayerPrefs.GetString("ST")); // back to the first launch's subtitles
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Gallery()
	{
		Kit.Menu(() => PlayerPrefs.SetInt("LastLevel", 2));
		Go("Options", "Galerie");
		Assert.Equal("Tableau1 1 Texte1", Picture());
		Click("tableau_texte");
		Assert.True(On("tableau_texte/Texte1"));
		Click("Galerie2"); // hides the text
		Assert.False(On("tableau_texte/Texte1"));
		Assert.Equal("Tableau2 2 Texte2", Picture());
		Click("tableau_texte");
		Assert.True(On("tableau_texte/Texte2"));
		Click("Galerie3"); // past LastLevel: only hides the text
		Assert.False(On("tableau_texte/Texte2"));
		Assert.Equal("Tableau2 2 Texte2", Picture());
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData("FR")]
	[InlineData("EN")]
	[InlineData("OFF")]
	public void NewGameIntro(string lang)
	{
		Kit.Menu(() => Intro(lang));
		float t0 = Time.time;
		Action<float> to = t => { while (Time.time - t0 < t) Host.Step(); };
		Click("Nouvelle Partie");
		to(0.6f);
		Assert.Equal(new Vector3(0.375f, 0, -0.82f), Cam); // zoomed in
		AudioSource music = F("Main Camera/Music").GetComponent<AudioSource>();
		Assert.True(Camera.main.audio.isPlaying && music.isPlaying && music.clip.name == "cinematique");
		to(1.5f);
		Assert.True(F("Bordures").GetComponent<GUITexture>().enabled);
		Assert.Equal(lang == "OFF" ? null : lang + 1, Subtitle());
		to(12.4f);
		Assert.Equal(0, F("Fade").GetComponent<GUITexture>().color.a);
		to(12.7f);
		Assert.True(F("Fade").GetComponent<GUITexture>().color.a > 0); // fades at the cut
		float[] at = { 14, 20, 26, 30, 40, 50 };
		for (int k = 0; k < at.Length; k++)
		{
			to(at[k]);
			Assert.Equal(lang == "OFF" ? null : lang + (k + 2), Subtitle());
		}
		to(51.2f);
		Assert.Equal("menu principal", Host.LoadedLevel);
		to(51.4f);
		Assert.Equal("tutorial1", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelChoiceProgressTapAndScroll()
	{
		Texture[] tex = new Texture[5];
		Kit.Menu(() =>
		{
			PlayerPrefs.SetInt("LastLevel", 3);
			PlayerPrefs.SetInt("Mask2", 1);
			PlayerPrefs.SetInt("1_level2NbRotate", 37);
			PlayerPrefs.SetInt("1_level2NbPriere", 5);
			PlayerPrefs.SetInt("Score2", 3);
			for (int i = 0; i < 5; i++) tex[i] = new Texture2D(1, 1) { name = "T" + i };
			GameObject clan = F("MenuClan");
			Array.Copy(tex, clan.GetComponent<ClanTextures>().TabTexture, 4);
			clan.GetComponent<MaskTextures>().TextureMask = tex[4];
			GameObject defil = Kit.Obj("Defil", clan, "Untagged", 3.5f, 0.5f);
			Btn("ClanUp", defil, 0, 0.5f, typeof(DefilClan));
			Btn("ClanDown", defil, 0, -0.5f, typeof(DefilClan));
		});
		// Progress: chief, auk and characters past level 3 hidden, earlier ones retextured, mask 2 textured.
		Assert.Null(GameObject.Find("GRP_chef"));
		Assert.Null(GameObject.Find("GRP_auk"));
		Assert.Equal("T0 T1|T2 T3|- -|off:- off:-", Look(1) + "|" + Look(2) + "|" + Look(3) + "|" + Look(4));
		Assert.False(F("GRP_pnj04").GetComponent<BoxCollider>().enabled);
		Assert.Same(tex[4], F("mask_part_02").GetComponent<MeshRenderer>().materials[1].mainTexture);
		Assert.Same(tex[4], F("mask_selection_part_02").GetComponent<MeshRenderer>().materials[1].mainTexture);
		Assert.Null(F("mask_part_01").GetComponent<MeshRenderer>().materials[0].mainTexture);
		// A tap shows the number, saved counts and medal, and brings the mask forward.
		Go("Continuer", "Clan");
		Click("GRP_pnj02");
		Assert.Equal("2 37 05 03_Score_Or", Shown("Level") + " " + Shown("NbRotations") + " " + Shown("NbPrieres") + " " + Medal());
		Assert.Equal(-0.1f, F("mask_part_02").transform.localPosition.z, 3);
		Click("GRP_pnj01"); // nothing saved for level 1
		Assert.Equal("1   ", Shown("Level") + " " + Shown("NbRotations") + " " + Shown("NbPrieres") + " " + Medal());
		Assert.Equal(0, F("mask_part_02").transform.localPosition.z, 3);
		Assert.Equal(-0.1f, F("mask_part_01").transform.localPosition.z, 3);
		// PrevLevel from world 1 slides to the tutorials.
		Click("PrevLevel");
		Host.Step(40);
		Assert.True(On("SelectionNiveau/MenuTuto"));
		Assert.Equal(-2.85f, F("SelectionNiveau").transform.localPosition.x, 2);
		// ClanUp and ClanDown scroll the camera and Defil together, y within 5 .. 8.5.
		Hold("Defil/ClanUp", 200);
		Assert.InRange(Cam.y, 8.49f, 8.56f);
		Hold("Defil/ClanDown", 100);
		Assert.InRange(Cam.y, 4.94f, 5.01f);
		Assert.Equal(0.5f, F("Defil").transform.position.y - Cam.y, 3);
		Assert.Empty(Host.Errors);
	}

	// Jouer and the level numbers: each case takes another branch of ChoixLevel and script_camera_menu
	// (world 1 character, chief back in world 1 after PrevLevel, world 2 character, world 2 chief).
	// The bonus numbers are BonusChoice's. Saved counts and medal are keyed by the level's name and number.
	[Theory]
	[InlineData("GRP_pnj03", 3, "3", "1_level3")]
	[InlineData("NextLevel PrevLevel GRP_chef", 10, "10", "1_level10")]
	[InlineData("NextLevel GRP_pnj03", 18, "3", "2_level3")]
	[InlineData("NextLevel GRP_chef", 25, "10", "2_level10")]
	public void LevelNumbers(string taps, int n, string shown, string level)
	{
		Kit.Menu(() =>
		{
			Progress();
			PlayerPrefs.SetInt(level + "NbRotate", 42);
			PlayerPrefs.SetInt("Score" + n, 4);
		});
		Go("Continuer", "Clan");
		foreach (string t in taps.Split(' '))
		{
			Click(t);
			Host.Step(40);
		}
		bool first = level[0] == '1'; // world 2 hides the mask, the auk and the selection page
		Assert.Equal(first, GameObject.Find("Masque") != null);
		Assert.Equal(first, GameObject.Find("MenuSelection") != null);
		Assert.Equal(first, F("GRP_auk").GetComponent<BoxCollider>().enabled);
		Assert.Equal(shown + " 42 04_Score_Diamant", Shown("Level") + " " + Shown("NbRotations") + " " + Medal());
		Assert.Empty(Host.Errors);
		Click("MenuClan/Jouer");
		Assert.Equal(level, Host.LoadedLevel);
	}

	[Fact]
	public void BonusChoice()
	{
		Kit.Menu(Progress);
		Go("Continuer", "Clan", "GRP_auk");
		Click("MenuBonus/Jouer"); // nothing chosen yet
		Assert.Equal("menu principal", Host.LoadedLevel);
		Click("arc_v4");
		Assert.Equal("4", Shown("Level", "MenuBonus"));
		Click("MenuBonus/Jouer");
		Assert.Equal("1_Bonus4", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TutorialChoice()
	{
		Kit.Menu(() =>
		{
			GameObject p = Kit.Obj("TutoPages", F("MenuSelection"));
			for (int i = 1; i <= 4; i++) Kit.Obj("Tuto" + i, p);
			p.Add<ChoixTuto>();
		});
		Go("Continuer");
		foreach (int n in new[] { 2, 3, 4, 1 })
		{
			Click("Tutoriel" + n);
			for (int i = 1; i <= 4; i++) Assert.Equal(i == n, On("TutoPages/Tuto" + i));
		}
		Click("Tutoriel3");
		Click("JouerTuto");
		Assert.Equal("tutorial3", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelList()
	{
		Kit.Menu(() =>
		{
			GameObject list = Kit.Obj("Liste", F("MenuPrincipal"), "Untagged", 2, -2);
			list.Add<scriptselectionniveau>();
			Btn("1_level4", list, -1, 0);
			Btn("Jouer", list, 1, 0);
		});
		Click("Liste/Jouer");
		Assert.Equal("menu principal", Host.LoadedLevel);
		Click("Liste/1_level4");
		Click("Liste/Jouer");
		Assert.Equal("1_level4", Host.LoadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void VolumeSliderAndLevelMusic()
	{
		// NiveauSon clamps the slider's world y to +-0.25, so it sits on a page at y 0.
		GameObject slider = null;
		Kit.Menu(() => slider = Btn("Music", F("MenuPrincipal"), 3, 0, typeof(NiveauSon)));
		AudioSource music = F("Main Camera/Music").GetComponent<AudioSource>();
		Kit.MouseDown(Kit.ScreenOf(slider.transform.position));
		float[] up = { 30, 600, -900, 60 }; // pixels; 300 per unit
		float[] ys = { 0.1f, 0.25f, -0.25f, -0.05f };
		for (int i = 0; i < up.Length; i++)
		{
			Input.mousePosition += new Vector3(0, up[i], 0);
			Host.Step();
			Assert.Equal(ys[i], slider.transform.position.y, 3);
			Assert.Equal(2 * (ys[i] + 0.25f), music.volume, 3);
			Assert.Equal(2 * (ys[i] + 0.25f), PlayerPrefs.GetFloat("MusicVolume"), 3);
		}
		Kit.MouseUp();
		Input.mousePosition += new Vector3(0, 300, 0);
		Host.Step();
		Assert.Equal(-0.05f, slider.transform.position.y, 3); // released: stays
		float saved = PlayerPrefs.GetFloat("MusicVolume");
		Kit.Level("1_level1", () => PlayerPrefs.SetFloat("MusicVolume", saved)); // saved data kept
		Assert.Equal(0.4f, F("Main Camera/Music Neutral").GetComponent<AudioSource>().volume, 3);
		// Nothing saved: 0.2; a stopped track starts again.
		Kit.Level("1_level1", () => F("Main Camera/Music Neutral").GetComponent<AudioSource>().clip = Kit.Clip("n", 1));
		AudioSource neutral = F("Main Camera/Music Neutral").GetComponent<AudioSource>();
		Assert.Equal(0.2f, neutral.volume, 3);
		Assert.True(neutral.isPlaying);
		Host.Seconds(1.5f);
		Assert.True(neutral.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CreditsScroll()
	{
		Kit.Menu(() =>
		{
			GameObject c = F("MenuCredits");
			Kit.Obj("CreditsDefil", c);
			Btn("CreditsUp", c, 3, -1, typeof(DefilCredits));
			Btn("CreditsDown", c, 3, -2, typeof(DefilCredits));
		});
		Go("Credits");
		Hold("CreditsDown", 100);
		Assert.InRange(F("CreditsDefil").transform.localPosition.z, -3.96f, -3.89f);
		Hold("CreditsUp", 100);
		Assert.InRange(F("CreditsDefil").transform.localPosition.z, -0.06f, 0.01f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ControlLayoutEditor()
	{
		GameObject g = null, d = null, panel = null;
		Kit.Menu(() =>
		{
			g = Kit.Gui("Gauche", null, "BoutonGauche", .2f, .2f, .1f, .1f, Kit.Layer("LandscapeLeft"));
			g.Add<ButtonMenu>();
			d = Kit.Gui("Droite", null, "BoutonDroit", .8f, .2f, .1f, .1f, Kit.Layer("LandscapeRight"));
			d.Add<ButtonMenu>();
			d.Add<ScaleGUITexture>();
			panel = Kit.Obj("Panel");
			panel.Add<ButtonOrientationMenu>();
			panel.Add<ResetGuiPos>();
		});
		// The panel slides in from y 3 to 0 in 2 s.
		Assert.Equal(3, panel.transform.position.y, 3);
		Host.Seconds(1);
		Assert.InRange(panel.transform.position.y, 1.4f, 1.6f);
		Host.Seconds(1.1f);
		Assert.Equal(0, panel.transform.position.y, 3);
		// Drag: follows the mouse, clamped on screen, saved. No "Button/..." textures exist here,
		// so the touched and plain textures are both null: we check that press and release set them.
		Texture mark = new Texture2D(1, 1);
		g.guiTexture.texture = mark;
		Kit.MouseDown(Kit.ScreenOfGui(g));
		Assert.NotSame(mark, g.guiTexture.texture);
		Input.mousePosition += new Vector3(128, 80, 0); // a tenth of the screen each way
		Host.Step();
		Assert.Equal(new Vector3(.3f, .3f, 0), g.transform.position);
		Input.mousePosition = new Vector3(-1000, 5000, 0);
		Host.Step();
		Assert.Equal(new Vector3(.05f, .95f, 0), g.transform.position);
		g.guiTexture.texture = mark;
		Kit.MouseUp();
		Assert.NotSame(mark, g.guiTexture.texture);
		Assert.Equal(.05f, PlayerPrefs.GetFloat("GauchePosX"), 3);
		Assert.Equal(.95f, PlayerPrefs.GetFloat("GauchePosY"), 3);
		// ChangeAffiche shows the device orientation's layer, then hides all.
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		panel.GetComponent<ButtonOrientationMenu>().ChangeAffiche();
		Host.Step();
		Assert.True(d.guiTexture.enabled && !g.guiTexture.enabled);
		panel.GetComponent<ButtonOrientationMenu>().ChangeAffiche();
		Host.Step();
		Assert.False(d.guiTexture.enabled);
		// The size follows the screen width.
		Assert.Equal(128, d.guiTexture.pixelInset.width, 1);
		Screen.width = 1920;
		Host.Step();
		Assert.Equal(192, d.guiTexture.pixelInset.width, 1);
		// The next start puts the button where it was left.
		Host.Load("menu principal");
		Host.Step();
		Assert.Equal(new Vector3(.05f, .95f, 0), g.transform.position);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ModeChoice()
	{
		Kit.Play("choiceMode", () => Modes(typeof(mode1), typeof(mode2), typeof(mode3)));
		for (int i = 1; i <= 3; i++) Host.Register("Mode " + i, () => Modes(typeof(@return)));
		for (int i = 1; i <= 3; i++)
		{
			Click("mode" + i);
			Assert.Equal("Mode " + i, Host.LoadedLevel);
			Click("return");
			Assert.Equal("choiceMode", Host.LoadedLevel);
		}
		Assert.Empty(Host.Errors);
	}

	// Helpers

	// "Name" or "Name/child/..." among active objects.
	static GameObject F(string path)
	{
		string[] p = path.Split(new[] { '/' }, 2);
		GameObject g = GameObject.Find(p[0]);
		return p.Length > 1 ? g.transform.Find(p[1]).gameObject : g;
	}

	static bool On(string path) { return F(path).activeSelf; }

	static void Click(string path) { Kit.Click(F(path)); }

	// Clicks each in turn, waiting out the 0.5 s slide.
	static void Go(params string[] paths)
	{
		foreach (string p in paths)
		{
			Click(p);
			Host.Seconds(0.5f);
		}
	}

	static void Hold(string path, int frames)
	{
		Kit.MouseDown(Kit.ScreenOf(F(path).transform.position));
		Host.Step(frames);
		Kit.MouseUp();
	}

	static Vector3 Cam { get { return Camera.main.transform.position; } }

	static void At(string page)
	{
		Vector3 p = F(page).transform.position;
		Assert.Equal(p.x, Cam.x, 2);
		Assert.Equal(p.y, Cam.y, 2);
	}

	static GameObject Btn(string name, GameObject parent, float x, float y, params Type[] scripts)
	{
		GameObject b = Kit.Obj(name, parent, "Untagged", x, y);
		b.Box(0.8f, 0.8f, 0.2f);
		foreach (Type t in scripts) b.AddComponent(t);
		return b;
	}

	// Level 10 reached and the nine masks saved: chief and auk shown.
	static void Progress()
	{
		PlayerPrefs.SetInt("LastLevel", 10);
		for (int i = 1; i <= 9; i++) PlayerPrefs.SetInt("Mask" + i, 1);
	}

	static bool Wall(string w) { return On(w + "/Mur_Interface_Entier"); }

	static string Picture()
	{
		Transform g = F("MenuGalerie").transform;
		return g.Find("tableau/rock01").GetComponent<MeshRenderer>().material.mainTexture.name + " "
			+ g.Find("tableau_texte/NumGalerie").GetComponent<TextMesh>().text + " " + g.Find("tableau_texte/Titre").GetComponent<TextMesh>().text;
	}

	static string Subtitle()
	{
		Texture t = F("CurrentSubtitle").GetComponent<GUITexture>().texture;
		return t == null ? null : t.name;
	}

	// The digits a group of the page shows, e.g. "37"; hidden digits are left out.
	static string Shown(string group, string page = "MenuClan")
	{
		string s = "";
		foreach (string c in new[] { "Chiffre1", "Chiffre2" })
		{
			Transform d = F(page + "/" + group).transform.Find(c);
			if (d != null && d.gameObject.activeSelf) s += d.GetComponent<SpriteRenderer>().sprite?.name;
		}
		return s;
	}

	static string Medal()
	{
		foreach (string m in new[] { "01_Score_Bronze", "02_Score_Argent", "03_Score_Or", "04_Score_Diamant" })
			if (On("MenuClan/" + m)) return m;
		return "";
	}

	// Body and cape textures of character i, "off:" when hidden, "-" for none.
	static string Look(int i)
	{
		string s = "";
		foreach (MeshRenderer r in F("GRP_pnj0" + i).GetComponentsInChildren<MeshRenderer>())
			s += (r.enabled ? "" : "off:") + (r.material.mainTexture == null ? "-" : r.material.mainTexture.name) + " ";
		return s.Trim();
	}

	static void Intro(string lang)
	{
		PlayerPrefs.SetString("ST", lang);
		script_camera_menu m = F("Main Camera").GetComponent<script_camera_menu>();
		foreach (string l in new[] { "FR", "EN" })
			for (int k = 1; k <= 7; k++) typeof(script_camera_menu).GetField("ST" + l + k).SetValue(m, new Texture2D(1, 1) { name = l + k });
		m.musiqueCinematique = Kit.Clip("cinematique", 60);
		Kit.Gui("Bordures", null, "Untagged", .5f, .5f, 1, 1).GetComponent<GUITexture>().enabled = false;
		Kit.Gui("CurrentSubtitle", null, "Untagged", .5f, .1f);
		Kit.Gui("Fade", null, "Untagged", .5f, .5f, 1, 1).Add<Fade>();
		GameObject plan = Kit.Obj("Plan5");
		foreach (string n in "Plan2_05 Plan5_01 Plan5_02 Plan5_03 Plan5_04 Plan5_05 Plan5_06 Fond_01 Fond_02 Fond_03".Split(' '))
			Kit.Obj(n, plan).Add<SpriteRenderer>();
	}

	// A scene of mode buttons, each carrying the script of its name.
	static void Modes(params Type[] scripts)
	{
		Kit.Obj("Main Camera", null, "MainCamera", 0, 0, -10).Add<Camera>();
		for (int i = 0; i < scripts.Length; i++) Btn(scripts[i].Name, null, 2 * i - 2, 0, scripts[i]);
	}
}
