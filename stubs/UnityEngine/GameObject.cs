// Stand-in for the Unity engine, written from the game's calls: scene objects and their components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform));
			Host.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Activation only awakes behaviours not yet awoken, and no OnEnable or OnDisable is sent
		/// either way, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			if (value && activeInHierarchy) Host.AwakeTree(this);
		}

		// Components

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			if (type == typeof(Rigidbody) && GetComponent(type) != null)
			{
				Debug.LogError("The component Rigidbody can't be added because " + name + " already contains the same component.");
				return null;
			}
			Component c = AddComponentInternal(type);
			if (c is Behaviour && activeInHierarchy && !Host.loading) Host.Awake((Behaviour)c);
			return c;
		}

		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c && c.GetType().Name == type) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => c && type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, found);
			return found.ToArray();
		}

		void CollectInChildren(Type type, List<Component> found)
		{
			if (!activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform.children) child.gameObject.CollectInChildren(type, found);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c) return c;
			}
			return null;
		}

		// Unity 4 shortcuts

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// Lookups over active objects

		public static GameObject Find(string name)
		{
			// Only whole names match here, so a "Parent/Child" path finds nothing, whereas Unity's
			// Find follows such a path down the hierarchy.
			foreach (GameObject go in Host.ActiveObjects())
				if (go.name == name) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives null here, like any unused tag, whereas Unity throws for
		/// a tag missing from the tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.ActiveObjects().FindAll(go => go.tag == tag).ToArray();
		}

		// Copy used by Instantiate: the object, its children and components, with references
		// inside the copied tree pointed at the copies.
		internal GameObject Clone(Dictionary<object, object> map)
		{
			bool top = map == null;
			if (top) map = new Dictionary<object, object>();
			GameObject copy = new GameObject(top ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelfFlag = activeSelfFlag;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyLocal(transform);
			for (int i = 1; i < components.Count; i++)
			{
				Component c = components[i].CloneFor(copy);
				copy.components.Add(c);
				map[components[i]] = c;
			}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.Clone(map);
				childCopy.transform.SetParentLocal(copy.transform);
			}
			if (top) foreach (Component c in copy.components) c.Remap(map);
			return copy;
		}

		/// <summary>
		/// No OnDestroy message is sent on the way, whereas Unity sends one to the behaviours of a
		/// destroyed object.
		/// </summary>
		internal void MarkDestroyed()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.MarkDestroyed();
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			transform.SetParentLocal(null);
			Host.objects.Remove(this);
		}
	}
}
