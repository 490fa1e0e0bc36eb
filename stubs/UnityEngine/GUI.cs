// Stand-in for the Unity engine, written from the game's calls: cameras and screen-space GUI elements.
namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public TransparencySortMode transparencySortMode;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		float TanHalf { get { return (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// This is perspective only: this camera has no orthographic mode, which Unity would
		/// honour.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * TanHalf * Aspect, (2 * position.y / Screen.height - 1) * TanHalf, 1);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2, (p.y / (p.z * TanHalf) + 1) / 2, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((2 * position.x - 1) * TanHalf * Aspect * position.z, (2 * position.y - 1) * TanHalf * position.z, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// Elements other than GUITexture, GUIText included, never report a hit here, whereas Unity
		/// tests a GUIText against its text's screen rectangle.
		/// </summary>
		public virtual bool HitTest(Vector3 screenPosition) { return false; }
	}

	// Placed in viewport units: the transform's x and y are its centre, its scale its size, plus pixelInset.
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}

		public override bool HitTest(Vector3 screenPosition)
		{
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUILayer : Behaviour
	{
		public GUIElement HitTest(Vector3 screenPosition) { return TopElement(screenPosition); }

		// The topmost enabled element under the point: the one nearest the viewer (highest z).
		internal static GUIElement TopElement(Vector3 screenPosition)
		{
			GUIElement top = null;
			foreach (GUIElement e in Object.FindObjectsOfType(typeof(GUIElement)))
				if (e.HitTest(screenPosition) && (top == null || e.transform.position.z > top.transform.position.z)) top = e;
			return top;
		}
	}
}
