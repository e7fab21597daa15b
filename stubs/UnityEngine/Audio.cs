// Plain stand-in of Unity's engine API (UnityEngine): AudioSource, AudioClip, AudioListener as plain state (no sound).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { isPlaying = true; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
