using System;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// A sound or music clip of the AudioManager with its id and its own volume (0 to 1), by which
	/// the player's volume setting is scaled.
	/// </summary>
	[Serializable]
	public class AudioClipEntity
	{
		public AudioClipId Id;
		public AudioClip TargetAudioClip;
		public float Volume = 1f;
	}
}
