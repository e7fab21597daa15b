// Plain stand-in of Unity's engine API (UnityEngine): Time, simulated in frames of 0.02 s driven by Engine.Step.
namespace UnityEngine
{
	public class Time
	{
		internal const float FrameLength = 0.02f;
		static float s_timeScale = 1f;
		static double s_scaledFrames;

		// Times count whole (scaled) frames so that 50 frames are exactly 1 s; due times take a small margin for rounding.
		internal static double timeAsDouble { get { return s_scaledFrames * 0.02; } }
		internal static double Due(float delay) { return timeAsDouble + delay - 1e-6; }

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)(s_scaledFrames * 0.02); } }
		public static float realtimeSinceStartup { get { return (float)(frameCount * 0.02); } }
		public static float fixedDeltaTime { get; set; } = FrameLength;
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = FrameLength;
			deltaTime = FrameLength * s_timeScale;
			s_scaledFrames += s_timeScale;
		}

		internal static void Reset()
		{
			s_timeScale = 1f;
			s_scaledFrames = 0;
			deltaTime = unscaledDeltaTime = 0f;
			fixedDeltaTime = FrameLength;
			frameCount = 0;
		}
	}
}
