// Plain stand-in of Unity's engine API (UnityEngine): Debug (prints only when UNITY_LOG is set), SystemInfo, Gizmos (no-op).
using System;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string level, object message)
		{
			if (Environment.GetEnvironmentVariable("UNITY_LOG") != null)
				Console.WriteLine(level + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
		/// <summary>
		/// This returns fixed text, whereas Unity reports the model of the device the player runs
		/// on.
		/// </summary>
		public static string deviceModel { get { return "UnityEngine stand-in"; } }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
