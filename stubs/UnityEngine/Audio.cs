// Stand-in for the Unity engine's audio: there is no sound device, so a source's clip, loop,
// volume and playing state are flags that the host shows.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
