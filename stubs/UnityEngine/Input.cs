// Stand-in for the Unity engine, written from the game's calls: input as the host sets it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape, D, E, Q, S, Z, UpArrow, RightArrow, LeftArrow, Mouse0
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly List<GameObject> mouseDownTargets = new List<GameObject>();

		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// Host side: a key or mouse button goes down (held, and pressed this frame) or up.
		public static void Press(KeyCode key)
		{
			if (held.Add(key)) down.Add(key);
		}

		public static void Release(KeyCode key)
		{
			if (held.Remove(key)) up.Add(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
			acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
			mouseDownTargets.Clear();
		}

		// OnMouseDown, OnMouseOver and OnMouseUp, as Unity sends them, for the GUI element under the
		// mouse and for the collider that the main camera's ray hits; OnMouseUp goes to the objects
		// that got the OnMouseDown.
		internal static void SendMouseMessages()
		{
			// Unity also sends OnMouseEnter, OnMouseExit, OnMouseDrag and OnMouseUpAsButton, but
			// this stub never sends them.
			foreach (GameObject over in MouseTargets())
			{
				if (GetMouseButtonDown(0))
				{
					mouseDownTargets.Add(over);
					Host.SendToObject(over, "OnMouseDown", null);
				}
				Host.SendToObject(over, "OnMouseOver", null);
			}
			if (!GetMouseButtonUp(0)) return;
			foreach (GameObject target in mouseDownTargets.ToArray()) Host.SendToObject(target, "OnMouseUp", null);
			mouseDownTargets.Clear();
		}

		static List<GameObject> MouseTargets()
		{
			List<GameObject> targets = new List<GameObject>();
			GUIElement gui = GUILayer.TopElement(mousePosition);
			if (gui != null) targets.Add(gui.gameObject);
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit)) targets.Add(hit.collider.gameObject);
			return targets;
		}
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
		/// <summary>
		/// In this stub deltaTime is always 0.02 seconds, the same as fixedDeltaTime, while in
		/// Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

		/// <summary>
		/// This stub ignores the fullscreen argument and changes width and height at once, while
		/// Unity also switches fullscreen mode on or off.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
