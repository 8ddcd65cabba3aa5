// Stand-in for the 2D Toolkit's tk2dSpriteAnimationFrame: one frame of a clip, its sprite and event.
using System;

/// <summary>
/// The sprite a frame shows; a frame with triggerEvent set raises the animator's
/// AnimationEventTriggered when it is reached, eventInfo telling the handler which event it is.
/// </summary>
[Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	public bool triggerEvent = false;
	public string eventInfo = "";
}
