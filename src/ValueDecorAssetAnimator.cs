using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Per-asset timing for DecorAssetAnimator, set on the animated decor prefab: the pause
	/// between crossfades and the length of each crossfade, in seconds.
	/// </summary>
	public class ValueDecorAssetAnimator : MonoBehaviour
	{
		public float TimeDelay = 6f;
		public float TimeFade = 3f;
	}
}
