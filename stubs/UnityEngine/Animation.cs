// Stands in for Unity's legacy Animation, AnimationClip and the Animator: they keep state and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Motion : Object { }

	public class AnimationClip : Motion
	{
		/// <summary>Seconds; the blank clips here last none unless the scene gives them a length.</summary>
		public float length { get; set; }

		/// <summary>The functions called on the animated object at their times in the clip.</summary>
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	/// <summary>The states of an Animator: one clip each, named as the state.</summary>
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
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

	/// <summary>
	/// Keeps the state played and the bools set; a state counts one second a loop for normalizedTime.
	/// A state whose controller clip has events sends each to the object (SendMessage) once its
	/// time in the clip (seconds played times speed) is reached, the clip played once.
	/// </summary>
	public class Animator : Behaviour
	{
		static readonly List<Animator> withEvents = new List<Animator>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		int stateHash;
		float startNormalizedTime;
		double stateStart;
		AnimationClip stateClip;
		float clipTimeSent;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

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
			stateClip = null;
			if (runtimeAnimatorController != null)
				foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
					if (StringToHash("Base Layer." + clip.name) == stateNameHash) stateClip = clip;
			clipTimeSent = startNormalizedTime * (stateClip != null ? stateClip.length : 0f) - 1e-4f;
			if (stateClip != null && stateClip.events.Length > 0 && !withEvents.Contains(this)) withEvents.Add(this);
		}

		/// <summary>Sends the events of the clips being played that their time has reached; once a frame.</summary>
		internal static void SendEvents()
		{
			foreach (Animator animator in withEvents.ToArray())
			{
				AnimationClip clip = animator.stateClip;
				if (animator.destroyed || clip == null) { withEvents.Remove(animator); continue; }
				if (!animator.enabled || !animator.gameObject.activeInHierarchy) continue;
				float clipTime = animator.startNormalizedTime * clip.length + (float)(EngineLoop.time - animator.stateStart) * animator.speed;
				float from = animator.clipTimeSent;
				animator.clipTimeSent = clipTime;
				foreach (AnimationEvent e in clip.events)
					if (e.time > from && e.time <= clipTime && animator.stateClip == clip)
						animator.gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
				if (clipTime >= clip.length && animator.stateClip == clip) withEvents.Remove(animator);
			}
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
