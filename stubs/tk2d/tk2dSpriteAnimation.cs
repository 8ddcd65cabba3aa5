// Stand-in for the 2D Toolkit's tk2dSpriteAnimation: a library of named sprite animation clips.
using UnityEngine;

/// <summary>
/// The clips an animator can play by name; the first one is the animator's default clip.
/// </summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	/// <summary>
	/// The first clip of that name; null when the library has none.
	/// </summary>
	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i].name == name)
			{
				return clips[i];
			}
		}
		return null;
	}
}
