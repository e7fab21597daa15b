// Plain stand-in of Unity's engine API (UnityEngine): Object (fake null, Instantiate with field remapping, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class MissingReferenceException : SystemException
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() { return m_id; }
		public override int GetHashCode() { return m_id; }
		public override bool Equals(object other) { return other == null || other is Object ? this == (Object)other : false; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static implicit operator bool(Object o) { return (object)o != null && !o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if ((object)b == null) return (object)a == null || a.m_destroyed;
			if ((object)a == null) return b.m_destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go) go.m_dontDestroy = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Clones the GameObject hierarchy of original (or of its component), then copies every component field,
		// references into the hierarchy pointing at the clones; Awake/OnEnable run once the whole clone is ready.
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if ((object)src == null)
			{
				// Any other Object, such as a ScriptableObject, gets only a shallow field copy in
				// this stub, so lists, arrays and nested class instances stay shared with the
				// original, unlike Unity, which copies the serialized fields into the new object.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_id = ++s_nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
			root.name = src.name + "(Clone)";
			Transform t = root.transform;
			t.m_localPosition = placed ? position : src.transform.position;
			t.m_localRotation = placed ? rotation : src.transform.rotation;
			foreach (object o in map.Values)
				if (o is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)o);
			Engine.RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.layer = s.layer;
			g.m_activeSelf = s.m_activeSelf;
			Transform st = s.transform, gt = g.transform;
			map[s] = g;
			map[st] = gt;
			gt.m_localPosition = st.m_localPosition;
			gt.m_localRotation = st.m_localRotation;
			gt.m_localScale = st.m_localScale;
			if (parent != null)
			{
				gt.m_parent = parent;
				parent.m_children.Add(gt);
			}
			foreach (Component c in s.m_components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = g;
				if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				g.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.m_children) CloneTree(ch.gameObject, gt, map);
			return g;
		}

		// Copies the fields declared below the engine's own base classes; delegates keep their fresh values.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			// Every instance field below the engine bases is copied here, private and
			// [NonSerialized] ones included, unlike Unity's Instantiate, which carries over only
			// serialized fields and leaves the others at their constructor values.
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CloneValue(f.GetValue(from), map));
		}

		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CloneValue(e, map));
				return n;
			}
			if (t.IsSerializable && !t.FullName.StartsWith("System.") && !(v is Delegate))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, t, map);
				return n;
			}
			return v;
		}
	}
}
