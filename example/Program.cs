/*
 * Main registers and loads a builder for "menu principal", clicks four buttons in order with 30
 * frames after each, and prints the page or scene it ends on. The builder lays the pages out on a
 * grid and adds ChoixLevel and script_camera_menu last. Click aims through Camera.main, so each
 * click depends on where the earlier ones left the camera.
 */
using System;
using UnityEngine;

// Does the engine's part for the first scene, "menu principal": builds the objects that the menu
// scripts look up, then clicks as a player would and prints what the game's scripts did.
static class Program
{
	/// <summary>
	/// Index i sits at (20*(i%4), 20*(i/4)), so MenuClan, index 6, is at (40, 20).
	/// </summary>
	static readonly string[] Pages = { "MenuPrincipal", "MenuOptions", "MenuSelection", "MenuVolume", "MenuGalerie", "MenuCredits", "MenuClan", "MenuBonus" };

	/// <summary>
	/// Register has to come first, because Load runs the builder at once; the first Step then calls
	/// Start on what the load awoke.
	/// </summary>
	static void Main()
	{
		Host.Register("menu principal", BuildMenu);
		Host.Load("menu principal");
		Host.Step();
		Console.WriteLine("Scene: " + Application.loadedLevelName + ", page " + Page());
		foreach (string button in new[] { "Continuer", "Clan", "GRP_pnj03", "Jouer" })
		{
			Click(GameObject.Find(button));
			Host.Step(30);
			if (Application.loadedLevelName == "menu principal")
				Console.WriteLine("Click " + button + ": page " + Page() + ", level chosen " + LevelChosen());
			else
				Console.WriteLine("Click " + button + ": loaded scene \"" + Application.loadedLevelName + "\"");
		}
	}

	/// <summary>
	/// The position is set after parenting, so x and y are relative to the parent, or world values
	/// when there is none.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static void Button(string name, GameObject page, float x, float y)
	{
		Obj(name, page, x, y).AddComponent<BoxCollider>();
	}

	static void BuildMenu()
	{
		GameObject cam = Obj("Main Camera", null, 0, 0);
		cam.tag = "MainCamera";
		// At z = -10 the menu, built at z = 0, lies 10 units ahead, and WorldToViewportPoint
		// divides by that depth.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<GUILayer>();
		cam.AddComponent<AudioSource>();
		Obj("Music", cam, 0, 0).AddComponent<AudioSource>();
		GameObject[] pages = new GameObject[Pages.Length];
		for (int i = 0; i < Pages.Length; i++) pages[i] = Obj(Pages[i], null, 20 * (i % 4), 20 * (i / 4));
		Obj("Mur_Interface_Entier", Obj("MurFR", null, 0, 0), 0, 0);
		Obj("Mur_Interface_Entier", Obj("MurEN", null, 0, 0), 0, 0);
		Button("Continuer", pages[0], 0, 1);
		Button("Clan", pages[2], 0, 1);
		GameObject clan = pages[6];
		Button("Jouer", clan, 3, -3);
		Obj("GRP_chef", clan, 0, 3);
		Obj("GRP_auk", clan, 2, 3);
		foreach (string group in new[] { "Level", "NbRotations", "NbPrieres" })
		{
			GameObject g = Obj(group, clan, -3, 3);
			Obj("Chiffre1", g, 0, 0).AddComponent<SpriteRenderer>();
			Obj("Chiffre2", g, 0.3f, 0).AddComponent<SpriteRenderer>();
		}
		foreach (string medal in new[] { "01_Score_Bronze", "02_Score_Argent", "03_Score_Or", "04_Score_Diamant" })
			Obj(medal, clan, 3, 3);
		for (int i = 1; i <= 9; i++) Button("GRP_pnj0" + i, clan, i - 5, 0);
		clan.AddComponent<ChoixLevel>();
		cam.AddComponent<script_camera_menu>();
	}

	// The mouse goes down and up on the object's screen point, seen through Camera.main.
	static void Click(GameObject target)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(target.transform.position);
		Input.mousePosition = new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
		Input.Press(KeyCode.Mouse0);
		Host.Step();
		Input.Release(KeyCode.Mouse0);
		Host.Step();
	}

	/// <summary>
	/// The camera has to sit within 0.01 of a page's x and y, so no page matches while it travels.
	/// With no main camera the origin is used, which is MenuPrincipal's spot.
	/// </summary>
	static string Page()
	{
		Vector3 c = Camera.main != null ? Camera.main.transform.position : Vector3.zero;
		foreach (string name in Pages)
		{
			GameObject page = GameObject.Find(name);
			if (page != null && Mathf.Abs(page.transform.position.x - c.x) < 0.01f && Mathf.Abs(page.transform.position.y - c.y) < 0.01f)
				return name;
		}
		return "(between pages)";
	}

	static int LevelChosen()
	{
		GameObject clan = GameObject.Find("MenuClan");
		return clan != null ? clan.GetComponent<ChoixLevel>().CurrentLevel : 0;
	}
}
