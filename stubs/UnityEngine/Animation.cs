// Stands in for Unity's legacy Animation, AnimationClip and the Animator: they keep state and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Motion : Object { }

	public class AnimationClip : Motion
	{
		/// <summary>Seconds; the blank clips here last none unless a scene gives one a length.</summary>
		public float length { get; internal set; }

		/// <summary>The methods the clip calls on its object's scripts, each at its time.</summary>
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	/// <summary>An animator's states: one a clip, named as the clip.</summary>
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
	/// Keeps the state played and the bools set; a state counts one second a loop for
	/// normalizedTime, or its clip's length when the controller has a clip of its name, and that
	/// clip's events reach the object's scripts once a play, when the state's time passes them.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		int stateHash;
		float startNormalizedTime;
		double stateStart;
		float eventsDoneTo;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		AnimationClip StateClip()
		{
			if (runtimeAnimatorController == null) return null;
			foreach (AnimationClip c in runtimeAnimatorController.animationClips)
				if (c.length > 0 && StringToHash("Base Layer." + c.name) == stateHash) return c;
			return null;
		}

		/// <summary>Called each frame by the engine loop.</summary>
		internal void RunEvents()
		{
			AnimationClip c = StateClip();
			if (c == null) return;
			float now = GetCurrentAnimatorStateInfo(0).normalizedTime * c.length;
			int state = stateHash;
			foreach (AnimationEvent e in c.events)
				if (e.time > eventsDoneTo && e.time <= now && state == stateHash)
					gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
			if (state == stateHash) eventsDoneTo = now;
		}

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
			Play(StringToHash(stateName.Contains(".") ? stateName : "Base Layer." + stateName), layer, normalizedTime);
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			stateHash = stateNameHash;
			startNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			stateStart = EngineLoop.time;
			AnimationClip c = StateClip();
			eventsDoneTo = c == null ? 0f : startNormalizedTime * c.length - 1e-4f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo
			{
				fullPathHash = stateHash,
				normalizedTime = startNormalizedTime + (float)(EngineLoop.time - stateStart) * speed / (StateClip() != null ? StateClip().length : 1f)
			};
		}
	}
}
