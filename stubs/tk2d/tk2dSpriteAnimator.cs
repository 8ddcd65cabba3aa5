// Stand-in for the 2D Toolkit's tk2dSpriteAnimator: plays clips for their frames' duration, sets the frames' sprites and raises the clip events.
using System;
using UnityEngine;

/// <summary>
/// Plays clips of its Library on the sprite of its object, one frame every 1 / fps seconds of
/// game time (Time.deltaTime). A Once clip stops on its last frame and raises AnimationCompleted;
/// a frame with triggerEvent raises AnimationEventTriggered when it is reached.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField]
	private tk2dSpriteAnimation library;
	public bool playAutomatically = false;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	private tk2dSpriteAnimationClip currentClip;
	private bool playing;
	/// <summary>
	/// Frames played since the clip started (fractional), counted on past the end of a loop.
	/// </summary>
	private float clipTime;
	/// <summary>
	/// The last frame reached, counted like clipTime; -1 before the first.
	/// </summary>
	private int reachedFrame = -1;

	public tk2dSpriteAnimation Library
	{
		get { return library; }
		set { library = value; }
	}

	/// <summary>
	/// The library's first clip; null without a library or clips.
	/// </summary>
	public tk2dSpriteAnimationClip DefaultClip
	{
		get { return (library != null && library.clips.Length > 0) ? library.clips[0] : null; }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	public bool Playing
	{
		get { return playing; }
	}

	protected void Start()
	{
		if (playAutomatically)
		{
			Play();
		}
	}

	/// <summary>
	/// Plays the current clip from its start, or the default clip when none has played yet.
	/// </summary>
	public void Play()
	{
		PlayClip(currentClip ?? DefaultClip ?? MakeClip(gameObject.name));
	}

	/// <summary>
	/// Plays the library's clip of that name from its start.
	/// </summary>
	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = (library != null) ? library.GetClipByName(name) : null;
		PlayClip(clip ?? MakeClip(name));
	}

	public void Stop()
	{
		playing = false;
	}

	/// <summary>
	/// Shows that frame of the current (else the default) clip and raises its event; the clip
	/// goes on from there if it is playing.
	/// </summary>
	public void SetFrame(int currFrame)
	{
		if (currentClip == null)
		{
			currentClip = DefaultClip;
		}
		if (currentClip != null)
		{
			int frame = currFrame % currentClip.frames.Length;
			clipTime = frame;
			reachedFrame = frame - 1;
			ReachFrames(frame);
		}
	}

	protected void LateUpdate()
	{
		if (!playing)
		{
			return;
		}
		tk2dSpriteAnimationClip clip = currentClip;
		int frameCount = clip.frames.Length;
		clipTime += Time.deltaTime * clip.fps;
		// The wrap mode is read here, not at Play, since callers may change it after Play.
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= frameCount)
		{
			ReachFrames(frameCount - 1);
			if (currentClip != clip || !playing)
			{
				return;
			}
			playing = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, clip);
			}
			return;
		}
		ReachFrames((int)clipTime);
	}

	private void PlayClip(tk2dSpriteAnimationClip clip)
	{
		currentClip = clip;
		playing = true;
		clipTime = 0f;
		reachedFrame = -1;
		ReachFrames(0);
	}

	/// <summary>
	/// Goes through the frames after the last one reached up to target: each is shown and each
	/// marked frame raises its event. Stops early when a handler stops or changes the clip.
	/// </summary>
	private void ReachFrames(int target)
	{
		tk2dSpriteAnimationClip clip = currentClip;
		while (reachedFrame < target)
		{
			reachedFrame++;
			int frame = reachedFrame % clip.frames.Length;
			ShowFrame(clip.frames[frame]);
			if (clip.frames[frame].triggerEvent && AnimationEventTriggered != null)
			{
				AnimationEventTriggered(this, clip, frame);
				if (currentClip != clip)
				{
					return;
				}
			}
		}
	}

	private void ShowFrame(tk2dSpriteAnimationFrame frame)
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null && frame.spriteCollection != null)
		{
			sprite.SetSprite(frame.spriteCollection, frame.spriteId);
		}
	}

	/// <summary>
	/// A clip for a name the library lacks (there is no art here): one frame of the sprite shown
	/// now, lasting a second, played once, so that whoever waits for its end goes on.
	/// </summary>
	private tk2dSpriteAnimationClip MakeClip(string clipName)
	{
		tk2dSpriteAnimationFrame frame = new tk2dSpriteAnimationFrame();
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null)
		{
			frame.spriteCollection = sprite.Collection;
			frame.spriteId = sprite.spriteId;
		}
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = clipName;
		clip.frames = new tk2dSpriteAnimationFrame[] { frame };
		clip.fps = 1f;
		clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		return clip;
	}
}
