using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// Between tests: the engine stand-in's Reset, and the game's own statics as at a new app start.
public static class TestHost
{
	// Each static field's value from its initializer (a type initializer does not run twice).
	static Dictionary<FieldInfo, object> initial;

	public static void Reset()
	{
		Engine.Reset();
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(SHDataShare).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) initial[field] = field.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> kv in initial)
			kv.Key.SetValue(null, kv.Value is Array ? ((Array)kv.Value).Clone() : kv.Value);
	}
}
