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
			if (type.TypeInitializer != null) RunInitializer(type.TypeInitializer);
		}
	}

	// ConstructorInfo.Invoke does not run a type initializer again (.NET 10); a call from emitted code does.
	static void RunInitializer(ConstructorInfo cctor)
	{
		DynamicMethod dm = new DynamicMethod("cctor", null, null, cctor.DeclaringType, true);
		ILGenerator il = dm.GetILGenerator();
		il.Emit(OpCodes.Call, cctor);
		il.Emit(OpCodes.Ret);
		dm.Invoke(null, null);
	}
}
