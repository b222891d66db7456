// Stand-in for 2D Toolkit's tk2dSpriteAnimator, tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame: the clip that plays and its events; frame events are fired by whoever drives a run.
using System;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public tk2dSpriteAnimationClip CurrentClip;
	bool playing;

	public void Play() { Play(CurrentClip != null ? CurrentClip.name : ""); }
	public void Play(string name)
	{
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		playing = true;
	}
	public void Stop() { playing = false; }

	// No art: a clip ends after its first frame.
	void Update()
	{
		if (!playing) return;
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
	}

	// What the art would do: the playing clip reaches a frame that carries an event.
	public void FireEvent(int frame, string eventInfo)
	{
		if (CurrentClip == null) CurrentClip = new tk2dSpriteAnimationClip { name = "" };
		if (CurrentClip.frames.Length <= frame) Array.Resize(ref CurrentClip.frames, frame + 1);
		CurrentClip.frames[frame] = new tk2dSpriteAnimationFrame { eventInfo = eventInfo };
		if (AnimationEventTriggered != null) AnimationEventTriggered(this, CurrentClip, frame);
	}
}
