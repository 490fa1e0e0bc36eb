// Stand-in for the Unity engine, written from the game's calls: rendering state, kept without drawing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored in this stub, while a Unity texture keeps its width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture == null ? "" : texture.name };
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; textures = new Dictionary<string, Texture>(source.textures); }

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats;

		// One instance of each material per renderer, made on first use.
		public Material[] materials
		{
			get
			{
				if (mats == null) mats = new[] { new Material(Shader.Find("Diffuse")) };
				return mats;
			}
			set { mats = value; }
		}

		public Material material
		{
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		internal override Component CloneFor(GameObject copy)
		{
			Renderer r = (Renderer)base.CloneFor(copy);
			if (mats != null) r.mats = System.Array.ConvertAll(mats, m => new Material(m));
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }

		public float GetBlendShapeWeight(int index)
		{
			float w;
			return weights.TryGetValue(index, out w) ? w : 0;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Halo : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class InteractiveCloth : Component
	{
		public float tearFactor;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		string state = "";
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// The state switches at once and the duration is ignored, while Unity blends between
		/// states over transitionDuration.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float time;
		public float length = 1;
		public WrapMode wrapMode;
		internal bool playing = true;
	}

	// Keeps the queue of played states; clips last one second.
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState PlayQueued(string animation)
		{
			// The new state counts as playing straight away, while Unity starts a queued clip only
			// after the others finish.
			AnimationState s = new AnimationState { name = animation };
			states.Add(s);
			return s;
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }

		public void Stop(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name) s.playing = false;
		}

		public bool IsPlaying(string name) { return states.Exists(s => s.name == name && s.playing); }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}
}
