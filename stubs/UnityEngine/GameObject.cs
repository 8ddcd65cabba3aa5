// Stands in for UnityEngine.GameObject: components, active flags, layer, tag, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Only Sphere exists here; Unity's enum also lists Capsule, Cylinder, Cube, Plane and Quad.
	/// </summary>
	public enum PrimitiveType { Sphere }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keepOnLoad;
		bool selfActive = true;

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			AddComponentRaw(typeof(Transform));
			if (!asset) EngineLoop.Register(this);
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Takes any number, where Unity keeps layers in 0 to 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Takes any string, where Unity throws for a tag that is not defined in the project's tag
		/// list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return selfActive; } internal set { selfActive = value; } }

		public bool activeInHierarchy
		{
			get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool before = activeInHierarchy;
			selfActive = value;
			if (before != activeInHierarchy) EngineLoop.ActiveChanged(this);
		}

		/// <summary>The sphere (the one primitive the scripts make): mesh, renderer and a sphere collider.</summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			return new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(SphereCollider));
		}

		/// <summary>Finds an active scene object by name, or by path "parent/child" ("/root/child" from a root).</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			if (typeof(Transform).IsAssignableFrom(componentType) && transform.GetType() == componentType) return transform;
			Component c = AddComponentRaw(componentType);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is Transform t)
			{
				Transform old = transform;
				transform = t;
				if (old != null)
				{
					t.CopyFrom(old);
					components[components.IndexOf(old)] = t;
					old.destroyed = true;
					return t;
				}
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(includeInactive, found);
			return found.ToArray();
		}

		void CollectInChildren<T>(bool includeInactive, List<T> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.CollectInChildren(includeInactive, found);
		}

		/// <summary>Calls the instance method of that name (0 or 1 parameter) on every component.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = EngineLoop.FindMessage(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				EngineLoop.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
