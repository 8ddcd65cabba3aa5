// Stands in for Unity's legacy Animation, AnimationClip and the Animator: they keep state and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Motion : Object { }

	public class AnimationClip : Motion
	{
		/// <summary>Seconds; the blank clips here last none.</summary>
		public float length { get; }
	}

	/// <summary>A named clip plays for its length.</summary>
	public class Animation : Behaviour
	{
		readonly List<KeyValuePair<string, AnimationClip>> clips = new List<KeyValuePair<string, AnimationClip>>();
		bool playing;
		double playEnd;

		public AnimationClip clip { get; set; }

		public bool isPlaying { get { return playing && EngineLoop.time < playEnd; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
			if (this.clip == null) this.clip = clip;
		}

		public AnimationClip GetClip(string name)
		{
			foreach (KeyValuePair<string, AnimationClip> pair in clips)
				if (pair.Key == name) return pair.Value;
			return null;
		}

		public bool Play() { return clip != null && Play(clip); }

		public bool Play(string animation)
		{
			AnimationClip found = GetClip(animation);
			return found != null && Play(found);
		}

		bool Play(AnimationClip played)
		{
			playing = true;
			playEnd = EngineLoop.time + played.length;
			return true;
		}

		public void Stop() { playing = false; }
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
		public float normalizedTime { get; internal set; }
	}

	/// <summary>Keeps the state played and the bools set; a state counts one second a loop for normalizedTime.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		int stateHash;
		float startNormalizedTime;
		double stateStart;

		public float speed { get; set; } = 1f;

		/// <summary>A stable hash of the name (FNV-1a).</summary>
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return (int)h;
			}
		}

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
		public void SetBool(string name, bool value) { bools[name] = value; }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			int hash = StringToHash(stateName.Contains(".") ? stateName : "Base Layer." + stateName);
			stateNames[hash] = stateName;
			Play(hash, layer, normalizedTime);
		}

		/// <summary>The names of the states played by name, for the console.</summary>
		static readonly Dictionary<int, string> stateNames = new Dictionary<int, string>();

		/// <summary>The name of the state playing, for the console.</summary>
		internal string StateName
		{
			get { return stateNames.TryGetValue(stateHash, out string name) ? name : ""; }
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			stateHash = stateNameHash;
			startNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			stateStart = EngineLoop.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo
			{
				fullPathHash = stateHash,
				normalizedTime = startNormalizedTime + (float)(EngineLoop.time - stateStart) * speed
			};
		}
	}
}
