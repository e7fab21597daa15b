// Plain stand-in of Unity's engine API (UnityEngine): Screen, ScreenOrientation, SleepTimeout.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		public static float dpi { get; private set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static int sleepTimeout { get; set; }

		static Screen() { Reset(); }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// Applies at once here; Unity applies it when the frame ends.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			// Fixed values, not read from a real display as in Unity.
			SetResolution(960, 640, true);
			dpi = 160f;
			orientation = ScreenOrientation.Unknown;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
}
