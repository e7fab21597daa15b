// Plain stand-in of Unity's engine API (UnityEngine): Resources (JSON prefabs, TextAsset, Texture2D from files under Engine.ResourcesRoot).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		internal static void Clear() { s_cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// <path>.json is a prefab, <path>.txt a TextAsset, <path>.png a Texture2D; with a component type, that component of the prefab.
		public static Object Load(string path, Type type)
		{
			// Only .png files become textures here, and text assets come only from .txt or .json;
			// Unity also imports textures from formats such as JPG and text assets from extensions
			// such as .bytes, .xml and .csv.
			string[] exts = type == typeof(TextAsset) ? new[] { ".txt", ".json" }
				: typeof(Texture).IsAssignableFrom(type) ? new[] { ".png" } : new[] { ".json", ".txt", ".png" };
			foreach (string ext in exts)
			{
				string file = Path.Combine(Engine.ResourcesRoot, path + ext);
				Object asset;
				if (!s_cache.TryGetValue(file, out asset))
				{
					if (!File.Exists(file)) continue;
					string name = Path.GetFileNameWithoutExtension(file);
					if (ext == ".png")
					{
						Texture2D tex = new Texture2D(2, 2);
						tex.LoadImage(File.ReadAllBytes(file));
						asset = tex;
					}
					else if (ext == ".txt" || type == typeof(TextAsset)) asset = new TextAsset(File.ReadAllBytes(file));
					else asset = Prefab.Load(file, name);
					asset.name = name;
					s_cache[file] = asset;
				}
				if (asset is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		/// <summary>
		/// Does nothing here; in Unity it unloads the asset's data from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		/// <summary>
		/// Returns an operation that is already done and frees nothing; Unity's runs over later
		/// frames and unloads assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
	}

	// Builds a prefab asset from the JSON format of DESIGN.md: no lifecycle, never found by Find.
	static class Prefab
	{
		internal static GameObject Load(string file, string name)
		{
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
			{
				List<KeyValuePair<object, JsonElement>> binds = new List<KeyValuePair<object, JsonElement>>();
				Engine.buildingAsset++;
				try
				{
					GameObject root = Build(doc.RootElement, null, name, binds);
					root.name = name;
					foreach (KeyValuePair<object, JsonElement> b in binds) Bind(b.Key, b.Value, root.transform);
					return root;
				}
				catch (Exception e) when (!(e is InvalidDataException))
				{
					throw new InvalidDataException(file + ": " + e.Message, e);
				}
				finally { Engine.buildingAsset--; }
			}
		}

		static GameObject Build(JsonElement e, Transform parent, string name, List<KeyValuePair<object, JsonElement>> binds)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("active", out v)) go.m_activeSelf = v.GetBoolean();
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Value(v, typeof(Vector3), null);
			if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = (Quaternion)Value(v, typeof(Quaternion), null);
			if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Value(v, typeof(Vector3), null);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type t = Engine.FindType(typeName);
					if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new InvalidDataException("no component type " + typeName);
					binds.Add(new KeyValuePair<object, JsonElement>(go.AddComponent(t), c));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform, "GameObject", binds);
			return go;
		}

		// Sets fields (or else properties) by name, walking up the type hierarchy.
		static void Bind(object target, JsonElement e, Transform root)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type") continue;
				MemberInfo member = null;
				for (Type t = target.GetType(); t != null && member == null; t = t.BaseType)
				{
					BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					member = (MemberInfo)t.GetField(p.Name, flags) ?? t.GetProperty(p.Name, flags);
				}
				if (member is FieldInfo) ((FieldInfo)member).SetValue(target, Value(p.Value, ((FieldInfo)member).FieldType, root));
				else if (member is PropertyInfo && ((PropertyInfo)member).CanWrite)
					((PropertyInfo)member).SetValue(target, Value(p.Value, ((PropertyInfo)member).PropertyType, root));
				else throw new InvalidDataException("no field or property " + p.Name + " on " + target.GetType().Name);
			}
		}

		static object Value(JsonElement v, Type t, Transform root)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect))
			{
				float[] a = new float[4];
				int n = 0;
				foreach (JsonElement x in v.EnumerateArray()) a[n++] = x.GetSingle();
				if (t == typeof(Vector2)) return new Vector2(a[0], a[1]);
				if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
				if (t == typeof(Vector4)) return new Vector4(a[0], a[1], a[2], a[3]);
				if (t == typeof(Quaternion)) return Quaternion.Euler(a[0], a[1], a[2]);
				if (t == typeof(Rect)) return new Rect(a[0], a[1], a[2], a[3]);
				return new Color(a[0], a[1], a[2], n > 3 ? a[3] : 1f);
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				string path = v.GetString();
				Transform found = path.Length == 0 ? root : root.Find(path);
				if (found == null) throw new InvalidDataException("no object at path '" + path + "'");
				object c = t == typeof(GameObject) ? (object)found.gameObject : found.gameObject.GetComponent(t);
				if (c == null) throw new InvalidDataException("no " + t.Name + " at path '" + path + "'");
				return c;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				// An asset by Resources path, else a plain named instance (e.g. an AudioClip).
				Object asset = Resources.Load(v.GetString(), t);
				if (asset == null && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
				{
					asset = (Object)Activator.CreateInstance(t);
					asset.name = v.GetString();
				}
				return asset;
			}
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList list = t.IsArray ? (IList)Array.CreateInstance(et, v.GetArrayLength()) : (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray())
					if (t.IsArray) list[i++] = Value(x, et, root);
					else list.Add(Value(x, et, root));
				return list;
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				object o = Activator.CreateInstance(t, true);
				Bind(o, v, root);
				return o;
			}
			throw new InvalidDataException("cannot read a " + t.Name + " from " + v.GetRawText());
		}
	}
}
