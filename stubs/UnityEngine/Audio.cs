// Stands for the Unity engine's audio (UnityEngine.dll): AudioSource and AudioClip. No sound device
// is driven; a source only records which clip it plays, with its volume, mute and loop state.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = null != clip;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
