// Plain stand-in of Unity's engine API (UnityEngine): AndroidJavaClass calls the public static methods of the C# class of that full name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		protected Type m_type;

		protected AndroidJavaObject() { }

		protected static Type FindClass(string className)
		{
			Type t;
			lock (s_types)
			{
				if (!s_types.TryGetValue(className, out t) || t == null)
				{
					t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false)).FirstOrDefault(x => x != null);
					s_types[className] = t;
				}
			}
			if (t == null)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return t;
		}

		object Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo[] candidates = m_type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.Where(m => m.Name == methodName && m.GetParameters().Length == args.Length).ToArray();
			MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
				?? candidates.FirstOrDefault();
			if (method == null)
				throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method " + methodName + " in " + m_type.FullName);
			// An exception thrown by the called method comes out unchanged in this stub, where
			// Unity reports a Java exception as an AndroidJavaException.
			return method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object r = Invoke(methodName, args);
			return r == null ? default(ReturnType) : (ReturnType)r;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Dispose releases the reference to the
		/// Java object.
		/// </summary>
		public virtual void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { m_type = FindClass(className); }
	}
}
