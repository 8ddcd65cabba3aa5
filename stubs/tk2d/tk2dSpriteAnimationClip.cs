// Stand-in for the 2D Toolkit's tk2dSpriteAnimationClip: a named run of frames shown at a frame rate.
using System;

/// <summary>
/// Frames shown fps a second; a Loop clip starts over after its last frame, a Once clip stops on it.
/// </summary>
[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name = "Default";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30.0f;
	public WrapMode wrapMode = WrapMode.Loop;
}
