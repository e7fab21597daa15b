// Plain stand-in of Unity's player loop (UnityEngine): object registry, frames, messages, coroutines, invokes, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		// False: an exception in a message or coroutine is written to stderr and the frame goes on, as in Unity.
		public static bool ThrowExceptions = true;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int buildingAsset;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static bool inFrame;
		static string pendingLevel;
		static AsyncOperation pendingOp;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double time;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			pendingLevel = null;
			pendingOp = null;
			inFrame = false;
			buildingAsset = 0;
			Resources.Clear();
			Time.Reset();
			Application.Reset();
			Input.Reset();
			Screen.Reset();
			PlayerPrefs.Reset();
			Physics.Reset();
			Random.Reset();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				inFrame = true;
				try { Frame(); }
				finally { inFrame = false; }
			}
		}

		static void Frame()
		{
			Time.Advance();
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.m_on && !b.m_started && !b.m_destroyed)
					{
						b.m_started = any = true;
						Message(b, "Start");
					}
			}
			// FixedUpdate and Physics.Simulate run exactly once per frame here, with deltaTime
			// swapped to fixedDeltaTime and restored afterwards. Unity runs them zero or more
			// times a frame to keep pace with elapsed time.
			if (Time.timeScale > 0f)
			{
				float dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.deltaTime = dt;
			}
			Each("Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.m_done && co.m_frame < Time.frameCount && Ready(co)) Resume(co);
			coroutines.RemoveAll(c => c.m_done);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.timeAsDouble < inv.time) continue;
				invokes.Remove(inv);
				if (inv.target) Message(inv.target, inv.method);
			}
			invokes.RemoveAll(inv => !inv.target);
			Each("LateUpdate");
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (Time.timeAsDouble >= d.Value)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				AsyncOperation op = pendingOp;
				pendingLevel = null;
				pendingOp = null;
				LoadNow(level, op);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_on && b.m_started && !b.m_destroyed) Message(b, message);
		}

		// ---- activation and destruction ----

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
		internal static void Refresh(MonoBehaviour b)
		{
			GameObject go = b.m_gameObject;
			if (b.m_destroyed || (object)go == null || go.m_asset) return;
			bool active = !b.m_dying && go.activeInHierarchy;
			if (active && !b.m_awoken)
			{
				b.m_awoken = true;
				Message(b, "Awake");
				active = !b.m_dying && !b.m_destroyed && go.activeInHierarchy;
			}
			if (!active) StopCoroutines(b);
			bool on = active && b.m_enabled;
			if (on == b.m_on) return;
			b.m_on = on;
			Message(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void RefreshTree(GameObject go)
		{
			if (go.m_asset) return;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			foreach (Transform t in go.transform.m_children.ToArray()) RefreshTree(t.gameObject);
		}

		internal static void QueueDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, double>(o, Time.Due(t))); }

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.m_children) CollectTree(t.gameObject, into);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (comp is Transform) go = comp.gameObject;
			else if ((object)comp != null)
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if ((object)b != null)
				{
					b.m_dying = true;
					Refresh(b);
					if (b.m_awoken) Message(b, "OnDestroy");
					behaviours.Remove(b);
				}
				comp.m_gameObject.m_components.Remove(comp);
				comp.m_destroyed = true;
				return;
			}
			if ((object)go == null)
			{
				o.m_destroyed = true;
				return;
			}
			List<GameObject> all = new List<GameObject>();
			CollectTree(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour)
					{
						((MonoBehaviour)c).m_dying = true;
						Refresh((MonoBehaviour)c);
					}
			foreach (GameObject g in all)
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken) Message((MonoBehaviour)c, "OnDestroy");
			Transform p = go.transform.m_parent;
			if ((object)p != null) p.m_children.Remove(go.transform);
			go.transform.m_parent = null;
			foreach (GameObject g in all)
			{
				g.m_destroyed = true;
				foreach (Component c in g.m_components)
				{
					c.m_destroyed = true;
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				}
				objects.Remove(g);
			}
		}

		// ---- scenes ----

		// A load asked for inside a frame (or an async one) happens at the end of the frame.
		internal static void LoadLevel(string name, AsyncOperation op)
		{
			if (inFrame || op != null)
			{
				pendingLevel = name;
				pendingOp = op;
			}
			else LoadNow(name, null);
		}

		static void LoadNow(string name, AsyncOperation op)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
			destroys.RemoveAll(d => !d.Key);
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build)) build();
			else Debug.Log("Scene '" + name + "' is not registered: the scene is empty.");
			if (op != null) op.m_done = true;
		}

		// ---- messages ----

		// Instance methods of that name, public or not, most derived first (overridden ones once).
		internal static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (methodCache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		static void Message(MonoBehaviour b, string name)
		{
			foreach (MethodInfo m in Methods(b.GetType(), name))
				if (m.GetParameters().Length == 0)
				{
					Run(b, Call(m, b, null));
					return;
				}
		}

		// Calls the component's method of that name (with the value if it takes one); true when there was one.
		internal static bool Send(Component c, string name, object value)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (value != null ? ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value) : ps.Length == 0) { pick = m; break; }
			}
			if (pick == null && ms.Length > 0) pick = ms[0];
			if (pick == null) return false;
			ParameterInfo[] p = pick.GetParameters();
			Run(c as MonoBehaviour, Call(pick, c, p.Length == 0 ? null : new[] { Fit(value, p[0].ParameterType) }));
			return true;
		}

		static object Fit(object value, Type t)
		{
			if (t.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (t.IsPrimitive || t.IsEnum))
			{
				try { return t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t); }
				catch (Exception) { }
			}
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		static void Run(MonoBehaviour b, object result)
		{
			if (result is IEnumerator && (object)b != null) StartCoroutine(b, (IEnumerator)result);
		}

		internal static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		static void Fail(Exception e)
		{
			if (ThrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
			Console.Error.WriteLine(e);
		}

		// Global-namespace type of that name in any loaded assembly, else UnityEngine.<name>.
		internal static Type FindType(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t)) return t;
			foreach (string n in new[] { name, "UnityEngine." + name })
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((t = a.GetType(n)) != null) return typeCache[name] = t;
			return null;
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour b, string method, float time)
		{
			invokes.Add(new Invocation { target = b, method = method, time = Time.Due(time) });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			invokes.RemoveAll(i => i.target == b && i.method == method);
		}

		internal static bool IsInvoking(MonoBehaviour b, string method)
		{
			return invokes.Exists(i => i.target == b && i.method == method);
		}

		// ---- coroutines ----

		// Runs the routine to its first yield now, like Unity; resumed after Update of later frames.
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!b.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = b, m_routine = routine };
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (c.m_owner == b) c.m_done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (!co.m_owner || !co.m_owner.m_gameObject.activeInHierarchy)
			{
				co.m_done = true;
				return false;
			}
			object w = co.m_wait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.timeAsDouble >= co.m_until;
			if (w is Coroutine) return ((Coroutine)w).m_done;
			// Any other yielded object holds the coroutine while it has a bool isDone that reads
			// false. Unity waits only on its own yield types and resumes past other objects on the
			// next frame.
			PropertyInfo p = w.GetType().GetProperty("isDone");
			return p == null || p.PropertyType != typeof(bool) || (bool)p.GetValue(w);
		}

		static void Resume(Coroutine co)
		{
			co.m_frame = Time.frameCount;
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e)
			{
				co.m_done = true;
				Fail(e);
				return;
			}
			if (!more)
			{
				co.m_done = true;
				return;
			}
			object w = co.m_routine.Current;
			if (w is IEnumerator) w = StartCoroutine(co.m_owner, (IEnumerator)w);
			co.m_wait = w;
			if (w is WaitForSeconds) co.m_until = Time.Due(((WaitForSeconds)w).m_seconds);
		}
	}
}
