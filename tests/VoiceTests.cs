using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The eye, voices, subtitles, cutscene, lights, kept objects and small parts, and the vine and
// subtitle language rules, run through the game's scripts in built scenes.
public class VoiceTests
{
	static readonly List<GameObject> subs = new List<GameObject>();

	// Scripts keep statics across scenes: each test starts from a fresh game.
	public VoiceTests()
	{
		subs.Clear();
		voiceFollowEye.s_instance = null;
		Static(typeof(subtitleController), "s_currentSubtitle", null);
		Static(typeof(sousTitreChain), "time", 0f);
		Static(typeof(dontDestroyOnLoadHandler), "s_instance", null);
	}

	[Fact]
	public void Eye()
	{
		UnityEngine.Random.seed = 1;
		Kit.Level("1_level1", () => { Voice().audio.clip = Kit.Clip("talk", 1); Altar("Altar1", 8); });
		GameObject eye = GameObject.FindWithTag("Eye");
		eyeController ctl = eye.GetComponent<eyeController>();
		float z = eye.transform.position.z;
		// Follows the point 4 above the camera's aim, slowly.
		At(8, 5);
		Assert.True(eye.transform.position.x < 2, "" + eye.transform.position);
		Host.Seconds(4);
		Vector3 p = eye.transform.position, aim = ctl.CamPos + 4 * Vector3.up;
		Assert.True(Math.Abs(p.x - aim.x) < 1 && Math.Abs(p.y - aim.y) < 1 && aim.x > 6, p + " " + aim);
		// A tap while a voice plays: no eye line, but the eye goes deeper, then back.
		GameObject.FindWithTag("Voice").audio.Play();
		AudioSource hero = Kit.Hero.audio;
		Kit.Click(eye);
		Assert.False(hero.isPlaying);
		Host.Step(30);
		Assert.InRange(eye.transform.position.z, z + .5f, z + 1);
		Host.Seconds(2);
		Assert.InRange(eye.transform.position.z, z - .1f, z + .1f);
		Kit.Click(eye);
		Assert.True(hero.isPlaying);
		Assert.StartsWith("random_oeil_", hero.clip.name);
		// Praying turns the god joyful: the lid blends from 50 to 100 in 2 s.
		Pray();
		float w = Lid(eye);
		Assert.InRange(w, 50, 60);
		Host.Seconds(1);
		Assert.InRange(Lid(eye), w + 20, w + 30);
		Host.Seconds(1);
		Assert.Equal(100, Lid(eye));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void VoiceOversAndSubtitles()
	{
		Kit.Level("1_level1", () =>
		{
			Voice();
			GameObject intro = Kit.Obj("Intro");
			intro.Add<AudioSource>().clip = Kit.Clip("intro", 1);
			intro.Add<VoixDebutNiveaux>();
			Talk("Talk", 4, 3, 3);
			GameObject tv = Trigger("Tv", 8);
			tv.Add<AudioSource>().clip = Kit.Clip("tv", 1);
			triggervoiceover t = tv.Add<triggervoiceover>();
			t.triggerVoixA = Kit.Obj("A");
			t.triggerVoixB = Kit.Obj("B");
			t.triggerVoixC = Kit.Obj("C");
			foreach (GameObject o in new[] { t.triggerVoixA, t.triggerVoixB, t.triggerVoixC }) o.Add<AudioSource>();
		});
		GameObject v = GameObject.FindWithTag("Voice");
		Host.Step(5);
		Assert.True(GameObject.Find("Intro").audio.isPlaying);
		// Restarted before its end, the opening voice plays again; the voice object is kept.
		Reload("1_level1");
		Assert.True(GameObject.Find("Intro").audio.isPlaying);
		Assert.Equal(new[] { v }, GameObject.FindGameObjectsWithTag("Voice"));
		// triggervoiceover plays its sound and silences the other voice triggers.
		At(8);
		Assert.True(GameObject.Find("Tv").audio.isPlaying);
		Assert.DoesNotContain("ABC", n => GameObject.Find("" + n).audio.enabled);
		// The trigger: voice, subtitles 1, 2 at 1 s, 3 at 2 s, hidden at the clip's end.
		At(4);
		Assert.True(v.audio.isPlaying);
		Assert.Equal("Talk", v.audio.clip.name);
		Assert.Equal("Talk1", Shown());
		Host.Seconds(1);
		Assert.Equal("Talk2", Shown());
		Host.Seconds(1);
		Assert.Equal("Talk3", Shown());
		Host.Seconds(1);
		Assert.Equal("", Shown());
		Assert.False(v.audio.isPlaying);
		// Both play once.
		At(0);
		At(4);
		Assert.False(v.audio.isPlaying);
		Assert.Equal("", Shown());
		At(8);
		Assert.False(GameObject.Find("Tv").audio.isPlaying);
		// Heard once: the opening voice is silent on the next start.
		Reload("1_level1");
		Assert.False(GameObject.Find("Intro").audio.isPlaying);
		// Follows the eye; kept from a level, not from a tutorial; gone in the menu.
		Host.Register("tutorial1", () => { Kit.Obj("Eye", null, "Eye", 3, 3); Voice().name = "TutoVoice"; Kit.Obj("Follow").Add<voiceFollowEyeTuto>(); });
		Host.Register("1_level2", () => { Kit.Obj("Eye", null, "Eye", 6, 6); Voice(); });
		Host.Register("menu principal", () => { });
		Reload("tutorial1");
		Assert.True(GameObject.Find("TutoVoice"));
		Assert.Equal(new Vector3(3, 3, 0), v.transform.position);
		Assert.Equal(new Vector3(3, 3, 0), GameObject.Find("Follow").transform.position);
		Reload("1_level2");
		Assert.Equal(new[] { v }, GameObject.FindGameObjectsWithTag("Voice"));
		Assert.Equal(new Vector3(6, 6, 0), v.transform.position);
		Assert.Empty(Host.Errors);
		Reload("menu principal"); // voiceFollowEye.cs:37 throws here once (no Eye in the menu)
		Assert.False(v);
	}

	[Fact]
	public void TutorialSubtitles()
	{
		Kit.Level("tutorial1", () =>
		{
			Sub("bg");
			for (int i = 1; i <= 3; i++) Sub("t" + i, Trigger(i + "ColliderText", 3 * i)).transform.parent.gameObject.Add<soustitres>();
			GameObject last = Sub("t4", Trigger("Last", 12)).transform.parent.gameObject;
			last.Add<AudioSource>();
			last.Add<triggersoustitre>();
			GameObject voix = Kit.Obj("Voix");
			voix.Add<AudioSource>();
			TriggerVoice2 tv = voix.Add<TriggerVoice2>();
			tv.clip1 = Kit.Clip("c1", 5);
			tv.clip2 = Kit.Clip("c2", 5);
			tv.clip3 = Kit.Clip("c3", 5);
		});
		AudioSource voice = GameObject.Find("Voix").audio;
		for (int i = 1; i <= 3; i++)
		{
			At(3 * i);
			Assert.Equal("bg,t" + i, Shown());
			Assert.True(voice.isPlaying);
			Assert.Equal("c" + i, voice.clip.name);
		}
		At(12);
		Assert.Equal("bg,t4", Shown());
		// Entered again just before its clock wraps (10 s, 14 s), a text stays its full time.
		At(0);
		while (Time.time < 9.7f) Host.Step();
		At(12);
		Host.Seconds(.6f);
		Assert.Equal("bg,t4", Shown());
		At(0);
		while (Time.time < 13.7f) Host.Step();
		At(3);
		Host.Seconds(.6f);
		Assert.Contains("t1", Shown());
		Assert.Empty(Host.Errors);

		// Second tutorial: the timed chain (1, 2, 3 s), then the eye's clips after praying, then E.
		Kit.Level("tutorial2", () =>
		{
			Sub("bg");
			sousTitreChain chain = Sub("f1", Kit.Obj("FirstText")).transform.parent.gameObject.Add<sousTitreChain>();
			chain.Time1 = 1;
			chain.Time2 = 2;
			chain.Time3 = 3;
			Sub("f2", Kit.Obj("SecondText"));
			Sub("f3", Kit.Obj("ThirdText"));
			Altar("Altar1", 0);
			Trigger("Voice1", 0).Add<voice_tuto2_altar1>().prayingCharacter = Kit.Hero;
			Trigger("Voice2", 4).Add<voice_tuto2_altar2>().prayingCharacter = Kit.Hero;
			GameObject oeil = Kit.Obj("SoundOeil");
			oeil.Add<AudioSource>();
			voice_tuto2_eye e = oeil.Add<voice_tuto2_eye>();
			e.clip1 = Kit.Clip("e1", 5);
			e.clip2 = Kit.Clip("e2", 5);
		});
		Host.Step(5);
		foreach (string shown in new[] { "f1", "f2", "f3", "" })
		{
			Assert.Equal(shown, Shown());
			Host.Seconds(1);
		}
		AudioSource eye = GameObject.Find("SoundOeil").audio;
		Assert.False(eye.isPlaying);
		Pray();
		Assert.True(eye.isPlaying);
		Assert.Equal("e1", eye.clip.name);
		At(4);
		Assert.Equal("e1", eye.clip.name);
		Kit.Key(KeyCode.E);
		Assert.Equal("e2", eye.clip.name);
		Assert.True(eye.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelCutscene()
	{
		foreach (bool skip in new[] { true, false })
		{
			GameObject cut = null;
			Kit.Level("1_level1", () =>
			{
				cut = Kit.Obj("CutCam", null, "CamCutscene");
				cut.Add<Camera>();
				cut.Add<CutSceneLevel>().duration = skip ? 100 : 1;
			});
			Host.Step(2);
			Assert.Equal("Skip", Buttons());
			if (skip) Kit.Click(GameObject.Find("Skip"));
			else Host.Seconds(1);
			Assert.False(cut.activeSelf);
			Assert.Equal("Gauche,Droite,Saut,Restart,Pause", Buttons());
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void FlickeringLights()
	{
		Kit.Play("1_level1", () =>
		{
			GameObject a = Kit.Obj("A"), b = Kit.Obj("B");
			a.Add<Light>();
			b.Add<Light>();
			light l = a.Add<light>();
			glight g = b.Add<glight>();
			l.minIntensity = g.minIntensity = .5f;
			l.maxIntensity = g.maxIntensity = 1.5f;
		});
		foreach (string name in new[] { "A", "B" })
		{
			Light lamp = GameObject.Find(name).light;
			float prev = lamp.intensity, lo = 9, hi = 0;
			for (int i = 0; i < 250; i++)
			{
				Host.Step();
				float x = lamp.intensity;
				Assert.InRange(x, .5f, 1.5f);
				Assert.InRange(x - prev, -.1f, .1f);
				lo = Math.Min(lo, x);
				hi = Math.Max(hi, x);
				prev = x;
			}
			Assert.True(hi - lo > .2f, lo + ".." + hi);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void KeptAcrossLoads()
	{
		Action build = () => { Kit.Obj("Save").Add<SaveData>(); Kit.Obj("Keep").Add<dontDestroyOnLoadHandler>(); };
		Kit.Play("1_level1", build);
		Host.Register("1_level2", build);
		GameObject save = GameObject.Find("Save"), keep = GameObject.Find("Keep");
		Reload("1_level1");
		Assert.True(save);
		Assert.Equal(new[] { keep }, Named("Keep"));
		Reload("1_level2");
		Assert.True(save);
		Assert.False(keep);
		Assert.Single(Named("Keep"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SmallParts()
	{
		Kit.Play("1_level1", () =>
		{
			Kit.Obj("Ex").Add<Example>().audio.volume = .2f;
			GameObject d = Kit.Obj("Dbg");
			d.Add<GUIText>();
			d.Add<debugDisplay>();
		});
		Assert.Equal(1, GameObject.Find("Ex").audio.volume);
		GameObject dbg = GameObject.Find("Dbg");
		dbg.GetComponent<debugDisplay>().display("NbRotate 3");
		Assert.Equal("NbRotate 3", dbg.guiText.text);
		Assert.Empty(Host.Errors);
	}

	// lianeController: each gravity change queues the table's steps (reversed for "Not"), then the idle
	// clip three times; blend shapes and colliders follow the vine's state. The vine points right.
	[Fact]
	public void VineAnimationTable()
	{
		Action build = () =>
		{
			GameObject v = Kit.Obj("Liane", null, "Ronce", 10, 1);
			v.transform.rotation = Quaternion.Euler(0, 0, -90);
			v.Add<Animation>();
			Kit.Obj("Mesh", v).Add<SkinnedMeshRenderer>().SetBlendShapeWeight(0, 100); // calm: extended
			Kit.Obj("Thorns", v).Box();
			v.Add<lianeController>();
		};
		Kit.Level("1_level1", build);
		GameObject vine = GameObject.Find("Liane");
		BoxCollider thorns = vine.GetComponentInChildren<BoxCollider>();
		// Anger at a turn to the right: activated, it starts from extended (row 1), blending out over 1 s.
		Assert.Equal("IdleExtended 1.8,IdleExtended 1.3,IdleExtended 1", Turn(vine, 9.81f, 0, true));
		Assert.InRange(Lid(vine), 90, 99);
		Assert.True(thorns.enabled);
		Host.Seconds(1);
		Assert.Equal(0, Lid(vine));
		Assert.Equal("ExtendedToLeft 2.5,IdleLeft 1.8,IdleLeft 1.3,IdleLeft 1", Turn(vine, 0, 9.81f));
		Assert.Equal("ExtendedToLeft -2.5,ExtendedToRight 2.5,IdleRight 1.8,IdleRight 1.3,IdleRight 1", Turn(vine, 0, -9.81f));
		// Left: back to extended, blending in over 1 s, thorns off.
		Assert.Equal("ExtendedToRight -2.5", Turn(vine, -9.81f, 0));
		Assert.False(vine.animation.IsPlaying("IdleRight"));
		Assert.False(thorns.enabled);
		Host.Seconds(.5f);
		Assert.InRange(Lid(vine), 40, 60);
		Host.Seconds(.6f);
		Assert.Equal(100, Lid(vine));
		// Up from extended: the fast blend out (0.5 s), then the clip.
		Assert.Equal("ExtendedToLeft 2.5,IdleLeft 1.8,IdleLeft 1.3,IdleLeft 1", Turn(vine, 0, 9.81f));
		Assert.True(thorns.enabled);
		Host.Seconds(.3f);
		Assert.InRange(Lid(vine), 20, 45);
		Host.Seconds(.3f);
		Assert.Equal(0, Lid(vine));
		Assert.Empty(Host.Errors);
		// Activated 2 s in at a turn to the left, it settles in the Retract idle: a 1 s blend from 0.
		Kit.Level("1_level1", build);
		vine = GameObject.Find("Liane");
		vine.GetComponentInChildren<SkinnedMeshRenderer>().SetBlendShapeWeight(0, 0);
		Host.Seconds(2);
		Assert.Equal("", Turn(vine, -9.81f, 0, true));
		Host.Seconds(.5f);
		Assert.InRange(Lid(vine), 40, 60);
		Assert.Empty(Host.Errors);
	}

	// subtitleController: the saved "ST" (none, FR, EN, OFF) picks the text shown by an altar after
	// praying and by a trigger; a new message hides the previous one.
	[Fact]
	public void SubtitleLanguage()
	{
		foreach (string lang in new[] { null, "FR", "EN", "OFF" })
		{
			Kit.Level("1_level1", () =>
			{
				if (lang != null) PlayerPrefs.SetString("ST", lang);
				Voice();
				Altar("Altar2", 0);
				Talk("2AltarText", -20, 2, 1); // finds Altar2 by its name; its trigger is out of reach
				Talk("Talk", 5, 2, 2);
			});
			string en = lang == "EN" ? "EN" : "";
			AudioSource voice = GameObject.FindWithTag("Voice").audio;
			Host.Step(10);
			Pray();
			Assert.Equal(lang == "OFF" ? "" : "2AltarText1" + en, Shown());
			if (lang != "OFF") Assert.Equal("2AltarText", voice.clip.name); // OFF: no altar voice (subtitleController.cs:98)
			At(5);
			Assert.Equal(lang == "OFF" ? "" : "Talk1" + en, Shown());
			Assert.True(voice.isPlaying);
			Assert.Equal("Talk", voice.clip.name);
			Host.Seconds(1);
			Assert.Equal(lang == "OFF" ? "" : "Talk2" + en, Shown());
			Assert.Empty(Host.Errors);
		}
	}

	static void Static(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	static GameObject Voice()
	{
		GameObject v = Kit.Obj("Voice", null, "Voice");
		v.Add<AudioSource>();
		v.Add<voiceFollowEye>();
		return v;
	}

	static GameObject Trigger(string name, float x)
	{
		GameObject t = Kit.Obj(name, null, "Untagged", x, 1);
		t.Box(1, 3, 2, true);
		return t;
	}

	static GameObject Altar(string name, float x)
	{
		GameObject a = Kit.Obj(name, null, "Altar", x, 1);
		a.Box(2, 2, 2, true);
		return a;
	}

	// A hidden subtitle image.
	static GameObject Sub(string name, GameObject parent = null)
	{
		GameObject g = Kit.Gui(name, parent, "Untagged", .5f, .1f);
		g.guiTexture.enabled = false;
		subs.Add(g);
		return g;
	}

	static string Shown() { return string.Join(",", subs.Where(g => g && g.guiTexture.enabled).Select(g => g.name)); }

	// A subtitle trigger with a voice of len seconds and n texts in French and English (2nd at 1 s, 3rd at 2 s).
	static void Talk(string name, float x, float len, int n)
	{
		subtitleController c = Trigger(name, x).Add<subtitleController>();
		c.m_audioToPlay = Kit.Clip(name, len);
		c.m_timeDisplaySubtitle2 = 1;
		c.m_timeDisplaySubtitle3 = 2;
		c.m_subtitle = Sub(name + 1);
		c.m_subtitleEN = Sub(name + "1EN");
		if (n > 1) { c.m_subtitle2 = Sub(name + 2); c.m_subtitle2EN = Sub(name + "2EN"); }
		if (n > 2) { c.m_subtitle3 = Sub(name + 3); c.m_subtitle3EN = Sub(name + "3EN"); }
	}

	static void At(float x, int frames = 2)
	{
		Kit.Hero.transform.position = new Vector3(x, 0, 0);
		Host.Step(frames);
	}

	static void Pray()
	{
		Host.Step(5);
		Kit.Key(KeyCode.E);
		Host.Seconds(2.1f);
	}

	static void Reload(string level)
	{
		Application.LoadLevel(level);
		Host.Step(2);
	}

	static float Lid(GameObject go) { return go.GetComponentInChildren<SkinnedMeshRenderer>().GetBlendShapeWeight(0); }

	static GameObject[] Named(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name == name).ToArray(); }

	static string Buttons()
	{
		return string.Join(",", new[] { "Gauche", "Droite", "Saut", "Restart", "Pause", "Skip" }.Where(n => GameObject.Find(n).guiTexture.enabled));
	}

	// Sets the hero's gravity to (x, y), after activating the vine on anger, and returns the
	// animation states queued over the next two frames.
	static string Turn(GameObject vine, float x, float y, bool anger = false)
	{
		int before = vine.animation.Cast<AnimationState>().Count();
		if (anger) vine.GetComponent<lianeController>().activateTrap();
		Kit.Hero.GetComponent<gravityController>().gravVec = new Vector3(x, y, 0);
		Host.Step(2);
		return string.Join(",", vine.animation.Cast<AnimationState>().Skip(before).Select(s => FormattableString.Invariant($"{s.name} {s.speed}")));
	}
}
