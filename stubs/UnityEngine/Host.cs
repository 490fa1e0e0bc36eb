// Stand-in for the Unity engine, written from the game's calls. Host is not Unity's API: it is the
// frame loop through which a program or a test registers scene builders, loads scenes, gives input
// and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<string> levels = new List<string>();
		internal static string pendingLevel;
		internal static bool loading;
		static readonly List<Behaviour> toStart = new List<Behaviour>();

		// What the game asked of the platform.
		public static bool QuitRequested;
		public static string OpenedURL;
		// Exceptions thrown by scripts' messages, as Unity's console shows them.
		public static readonly List<Exception> Errors = new List<Exception>();

		// Forgets the scene, input and time, and reads the saved data back: a new start of the game.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.MarkDestroyed();
			objects.Clear();
			destroyQueue.Clear();
			toStart.Clear();
			builders.Clear();
			levels.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Time.time = 0;
			Physics.Reset();
			Input.Reset();
			PlayerPrefs.Load();
			Screen.width = 1280;
			Screen.height = 800;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			QuitRequested = false;
			OpenedURL = null;
			Errors.Clear();
		}

		public static void Register(string level, Action builder)
		{
			builders[level] = builder;
			if (!levels.Contains(level)) levels.Add(level);
		}

		// Loads a level at once, as the first scene of the game.
		public static void Load(string level)
		{
			pendingLevel = level;
			LoadPending();
		}

		public static string LoadedLevel { get { return Application.loadedLevelName; } }

		// Runs frames: Start, FixedUpdate, physics, mouse, Update, then destroys and level load.
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Seconds(float seconds)
		{
			Step((int)Math.Round(seconds / Time.fixedDeltaTime));
		}

		static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.frameCount++;
			StartPending();
			Send("FixedUpdate");
			Physics.Step();
			Input.SendMouseMessages();
			Send("Update");
			EndOfFrame();
			Input.EndFrame();
		}

		static void EndOfFrame()
		{
			foreach (Object o in destroyQueue.ToArray())
			{
				if (!o) continue;
				if (o is GameObject) ((GameObject)o).MarkDestroyed();
				else if (o is Component)
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			if (pendingLevel != null) LoadPending();
		}

		static void LoadPending()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go && go.transform.parent == null && !go.keepOnLoad) go.MarkDestroyed();
			if (!levels.Contains(level)) levels.Add(level);
			Application.loadedLevelName = level;
			Action builder;
			if (!builders.TryGetValue(level, out builder)) return;
			List<GameObject> before = new List<GameObject>(objects);
			loading = true;
			try { builder(); }
			finally { loading = false; }
			List<GameObject> built = objects.Except(before).Where(go => go.transform.parent == null).ToList();
			foreach (GameObject go in built) AwakeTree(go);
		}

		internal static List<GameObject> ActiveObjects()
		{
			return objects.FindAll(go => go.activeInHierarchy);
		}

		// Awake for the behaviours of an object and its children that are active and not yet awoken.
		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			List<Behaviour> all = new List<Behaviour>();
			Collect(go, all);
			foreach (Behaviour b in all) Awake(b);
		}

		static void Collect(GameObject go, List<Behaviour> all)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && !((Behaviour)c).awoken) all.Add((Behaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, all);
		}

		internal static void Awake(Behaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			toStart.Add(b);
			Invoke(b, "Awake");
		}

		static void StartPending()
		{
			foreach (Behaviour b in toStart.ToArray())
			{
				if (!b || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				toStart.Remove(b);
				Invoke(b, "Start");
			}
		}

		static void Send(string message)
		{
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b && b.started && b.enabled && go.activeInHierarchy) Invoke(b, message);
				}
		}

		// Sends a message to every behaviour of the object, enabled or not, as Unity does for
		// trigger, collision and mouse messages.
		internal static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && c) Invoke((Behaviour)c, message, arg);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Invoke(Behaviour b, string message, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.WriteLine(e.InnerException);
			}
		}

		static MethodInfo FindMethod(Type type, string message)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, message), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
			return methods[(type, message)] = m;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) break;
			}
			return types[name] = t;
		}
	}
}
