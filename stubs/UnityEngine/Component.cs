// Stand-in for the Unity engine, written from the game's calls: components and behaviours.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }

		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public Animation animation { get { return owner.animation; } }

		internal virtual Component CloneFor(GameObject copy)
		{
			// This is a shallow copy: a list or array field is shared by the original and the
			// copy, where Unity's Instantiate gives the copy its own.
			Component c = (Component)MemberwiseClone();
			c.owner = copy;
			return c;
		}

		// Points fields that refer into the copied tree at their copies.
		internal void Remap(Dictionary<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "owner" || f.FieldType.IsValueType) continue;
					object v = f.GetValue(this);
					object mapped;
					if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(this, mapped);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it runs no OnEnable or OnDisable, which Unity sends
		/// when enabled changes.
		/// </summary>
		public bool enabled = true;
		internal bool awoken;
		internal bool started;

		internal override Component CloneFor(GameObject copy)
		{
			Behaviour c = (Behaviour)base.CloneFor(copy);
			c.awoken = c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Behaviour { }
}
