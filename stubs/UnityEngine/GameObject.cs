// Plain stand-in of Unity's engine API (UnityEngine): GameObject (components, activation, find by name/path/tag, messages).
// A destroyed one throws MissingReferenceException when used, as in Unity; it still compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true, m_asset, m_dontDestroy;
		readonly Transform m_transform;

		/// <summary>
		/// Any string can be stored here, whereas Unity's tag setter throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_asset = Engine.buildingAsset > 0;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!m_asset) Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { Alive(); return m_transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && ((object)m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		void Alive()
		{
			if (m_destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
		}

		public void SetActive(bool value)
		{
			Alive();
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null || !typeof(Component).IsAssignableFrom(t))
			{
				Debug.LogError("AddComponent: no component type named " + className);
				return null;
			}
			return AddComponent(t);
		}

		public Component AddComponent(Type componentType)
		{
			Alive();
			if (componentType == typeof(Transform)) return m_transform;
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null && !m_asset)
			{
				Engine.behaviours.Add(b);
				Engine.Refresh(b);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			Alive();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// Unlike GetComponent, this has no destroyed check, so a destroyed object still lists its
		/// components. Unity throws when a destroyed object is used this way.
		/// </summary>
		public Component[] GetComponents(Type type) { return m_components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		// The object itself is always searched; children only when active (or includeInactive).
		void Collect(Type type, bool includeInactive, List<Component> into)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c)) into.Add(c);
			foreach (Transform ch in m_transform.m_children.ToArray())
				if (includeInactive || ch.gameObject.m_activeSelf) ch.gameObject.Collect(type, includeInactive, into);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Alive();
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			bool got = false;
			foreach (Component c in GetComponentsInChildren(typeof(MonoBehaviour)))
				got |= c.gameObject.activeInHierarchy && Engine.Send(c, methodName, parameter);
			if (!got)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// Every MonoBehaviour of an active object gets the message, enabled or not.
		bool Deliver(string methodName, object value)
		{
			if (m_asset || !activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour) got |= Engine.Send(c, methodName, value);
			return got;
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool absolute = name.StartsWith("/");
			string first = absolute ? parts[1] : parts[0];
			string rest = string.Join("/", parts, absolute ? 2 : 1, parts.Length - (absolute ? 2 : 1));
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.name != first || go.m_destroyed || (absolute && (object)go.m_transform.m_parent != null)) continue;
				Transform t = rest.Length == 0 ? go.m_transform : go.m_transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null here even when the tag is not defined,
			// unlike Unity, which throws for tags not defined in the project.
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && !go.m_destroyed && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.tag == tag && !go.m_destroyed && go.activeInHierarchy).ToArray();
		}
	}
}
