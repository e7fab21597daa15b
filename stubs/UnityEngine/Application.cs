// Plain stand-in of Unity's engine API (UnityEngine): Application (scene loads, URLs and quit recorded, data folders, language).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown, Hungarian = Hugarian
	}

	public class Application
	{
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitCalled;

		public static string loadedLevelName { get; internal set; } = "";
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string temporaryCachePath { get { return Folder("cache"); } }

		// The language of the process's UI culture; English when it has no Unity name.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage l;
				try
				{
					string n = new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName.Split(' ', '(')[0];
					if (Enum.TryParse(n, out l)) return l;
				}
				catch (CultureNotFoundException) { }
				return SystemLanguage.English;
			}
		}

		/// <summary>
		/// Only records the URL in this stub; Unity opens it in the device's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		/// <summary>
		/// Only sets quitCalled in this stub; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { quitCalled = true; }
		public static void LoadLevel(string name) { Engine.LoadLevel(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.LoadLevel(name, op);
			return op;
		}

		static string Folder(string name)
		{
			string path = Path.Combine(Path.GetTempPath(), "unity-standin", name);
			Directory.CreateDirectory(path);
			return path;
		}

		internal static void Reset()
		{
			openedURLs.Clear();
			quitCalled = false;
			loadedLevelName = "";
			string cache = Path.Combine(Path.GetTempPath(), "unity-standin", "cache");
			if (Directory.Exists(cache)) Directory.Delete(cache, true);
		}
	}
}
