// Stand-in for the Unity engine, written from the game's calls: maths, colours, rays.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Abs(float v) { return Math.Abs(v); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		// Smooth gradient noise in 0..1.
		public static float PerlinNoise(float x, float y)
		{
			// The gradients here come from an integer hash, so the values do not match Unity's
			// PerlinNoise at the same point, and the result is clamped to 0..1.
			int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
			float xf = x - xi, yf = y - yi;
			float u = Fade(xf), v = Fade(yf);
			float a = Lerp(Grad(xi, yi, xf, yf), Grad(xi + 1, yi, xf - 1, yf), u);
			float b = Lerp(Grad(xi, yi + 1, xf, yf - 1), Grad(xi + 1, yi + 1, xf - 1, yf - 1), u);
			float n = a + (b - a) * v;
			return Clamp01(n * 0.7071f + 0.5f);
		}

		static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		static float Grad(int x, int y, float dx, float dy)
		{
			int h = (x * 374761393 + y * 668265263) ^ 0x5bd1e995;
			h = (h ^ (h >> 13)) * 1274126177;
			double angle = (h & 0xffff) / 65536.0 * 2 * Math.PI;
			return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// NextDouble never returns 1, so max is never returned here, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int seed { set { random = new System.Random(value); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 direction { get { return dir; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
