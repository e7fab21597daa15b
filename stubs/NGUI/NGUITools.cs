// Small working replacement of NGUI's NGUITools and Localization (only the members the game calls)
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	static GameObject mSoundHost;

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			SetLayer(t.GetChild(i).gameObject, layer);
		}
	}

	// The first T on go or on one of its parents, or null.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}

	// Plays clip on the AudioSource of a "NGUI Sound" object (made when missing); null when nothing plays.
	public static AudioSource PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
	{
		if (clip == null || volume <= 0.01f)
		{
			return null;
		}
		if (mSoundHost == null)
		{
			mSoundHost = new GameObject("NGUI Sound");
		}
		AudioSource source = mSoundHost.GetComponent<AudioSource>();
		if (source == null)
		{
			source = mSoundHost.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		return source;
	}
}

// Texts by key from Resources/<language>.txt, lines "key = value"; a missing key gives the key itself.
public class Localization : MonoBehaviour
{
	static Localization mInstance;
	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject("Localization");
				DontDestroyOnLoad(go);
				mInstance = go.AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	// "en" until set; setting loads that language's file.
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null)
			{
				currentLanguage = "en";
			}
			return mLanguage;
		}
		set
		{
			if (mLanguage == value)
			{
				return;
			}
			mLanguage = value;
			mDictionary.Clear();
			TextAsset asset = Resources.Load(value) as TextAsset;
			if (asset == null)
			{
				return;
			}
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
			}
		}
	}

	public string Get(string key)
	{
		string value;
		if (currentLanguage != null && key != null && mDictionary.TryGetValue(key, out value))
		{
			return value;
		}
		return key;
	}
}
