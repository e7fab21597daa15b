using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Between tests: the engine stand-in's Reset, and the game's own statics as at a new app start.
public static class TestHost
{
	// Values the statics had before any test ran (a type initializer cannot be run twice).
	static Dictionary<FieldInfo, object> s_initial;

	public static void Reset()
	{
		Engine.Reset();
		if (s_initial == null)
		{
			s_initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(SHDataShare).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition) continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) s_initial[field] = field.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> kv in s_initial)
			kv.Key.SetValue(null, kv.Value is Array ? ((Array)kv.Value).Clone() : kv.Value);
	}
}
