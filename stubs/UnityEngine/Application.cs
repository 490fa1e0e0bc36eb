// Stand-in for the Unity engine, written from the game's calls: levels, saved data, resources, logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>
		/// This is the index in the order levels were registered or loaded, not a build index, and
		/// a level never registered or loaded gives -1.
		/// </summary>
		public static int loadedLevel { get { return Host.levels.IndexOf(loadedLevelName); } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		public static void LoadLevel(int index) { LoadLevel(Host.levels[index]); }

		// Saved data is written when the game quits.
		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.QuitRequested = true;
		}

		/// <summary>
		/// Only records the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Host.OpenedURL = url; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		/// <summary>
		/// Values are kept in a tab-separated text file beside the program, not where Unity keeps
		/// them.
		/// </summary>
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static PlayerPrefs() { Load(); }

		// What the last save wrote, as the game reads it when it starts.
		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(kv => string.Join("\t",
				kv.Value is int ? "i" : kv.Value is float ? "f" : "s",
				Uri.EscapeDataString(kv.Key),
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)))));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The game's Resources folder, beside its ProjectSettings.
		internal static string Folder(string name)
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "ProjectSettings", "TagManager.asset")))
					return Path.Combine(d.FullName, name);
			return null;
		}

		public static Object Load(string path)
		{
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string dir = Path.GetDirectoryName(Path.Combine(Folder("Resources"), path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null)
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") o = AudioClip.FromFile(file);
				else if (ext == ".png" || ext == ".jpg" || ext == ".psd" || ext == ".tga") o = new Texture2D(1, 1);
				if (o != null) o.name = Path.GetFileNameWithoutExtension(file);
			}
			return loaded[path] = o;
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers;

		public static int NameToLayer(string layerName)
		{
			if (layers == null) layers = ReadLayers();
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		// Built-in and user layers of ProjectSettings/TagManager.asset.
		static Dictionary<string, int> ReadLayers()
		{
			Dictionary<string, int> found = new Dictionary<string, int>();
			string file = Path.Combine(Resources.Folder("ProjectSettings"), "TagManager.asset");
			foreach (string line in File.ReadAllLines(file))
			{
				string l = line.Trim();
				if (!l.StartsWith("Builtin Layer ") && !l.StartsWith("User Layer ")) continue;
				int colon = l.IndexOf(':');
				string name = l.Substring(colon + 1).Trim();
				int number = int.Parse(l.Substring(0, colon).Split(' ').Last());
				if (name.Length > 0) found[name] = number;
			}
			return found;
		}
	}
}
