using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

// Between tests: the engine stand-in's Reset, and the game's own statics as at a new app start.
public static class TestHost
{
	public static void Reset()
	{
		Engine.Reset();
		foreach (Type type in typeof(SHDataShare).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
			if (type.TypeInitializer == null) continue;
			// TypeInitializer.Invoke does nothing once the type is initialised: call the .cctor from IL
			DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
	}
}
