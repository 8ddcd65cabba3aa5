// Stands in for Unity's audio: clips, sources and the listener, which keep their state and play nothing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	/// <summary>After Play it counts as playing for the clip's length (game time), or until Stop/Pause if it loops.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		double playEnd;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playing && isActiveAndEnabled && (loop || EngineLoop.time < playEnd); }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			playEnd = EngineLoop.time + clip.length;
		}

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }
	}

	public class AudioListener : Behaviour { }
}
