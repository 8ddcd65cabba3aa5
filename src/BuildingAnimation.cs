/*
 * Runs a building animation as a chain of cycle parts. Play sets the start objects, subscribes to
 * every part's events and starts the first part; each part's finish event then starts the next
 * part, wrapping back to the first after the last. Each completed pass turns on the next entry of
 * objectsToEnableAfterRepeat and counts toward repeatCount, after which the delayed stop runs. The
 * component's Update ticks every playing part, and each part finishes when it sees none of its
 * animators playing. StopImmediately reverses the toggles, stops and unsubscribes every part and
 * raises event_finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    public class BuildingAnimation : MonoBehaviour
    {
        public List<UnityEngine.Object> objectsToEnable;
        public List<UnityEngine.Object> objectsToDisable;
        public List<UnityEngine.Object> objectsToEnableAfterRepeat;
        public List<BuildingAnimationCyclePart> cycleParts;
        /// <summary>
        /// Number of full passes through cycleParts before stopping; -1 loops until Stop is called.
        /// It is compared after playedCount is incremented, so the first possible match is 1.
        /// </summary>
        public int repeatCount;

        /// <summary>
        /// Seconds Stop waits before StopImmediately runs.
        /// </summary>
        public float delayBeforeStop;

        /// <summary>
        /// Raised at the end of StopImmediately, with this component as the argument.
        /// </summary>
        public event Action<BuildingAnimation> event_finished;

        [ContextMenu("Play")]
        public void Play()
        {
            ToggleObjects(objectsToEnable, true);
            ToggleObjects(objectsToDisable, false);

            // Resets the pass counter, which serves both for repeatCount and as the index into
            // objectsToEnableAfterRepeat.
            playedCount = 0;

            // StopImmediately removes these handlers, so it must run before Play is called again;
            // that keeps one subscription per part.
            cycleParts.ForEach((a) =>
            {
                a.event_finished += CyclePartFinished;
                a.event_animEvent += EnableProduction;
            });
            // Only the first part starts here; later parts start from CyclePartFinished. An empty
            // list plays nothing and never finishes on its own.
            if (cycleParts.Count != 0) cycleParts[0].Play();
        }

        public void Stop()
        {
            // Deferred by delayBeforeStop through Schedule.Action.
            Schedule.Action(StopImmediately, delayBeforeStop, true);
        }

        public void StopImmediately()
        {
            ToggleObjects(objectsToEnable, false);
            ToggleObjects(objectsToDisable, true);

            // Also hides every after-repeat object, however many passes turned on.
            ToggleObjects(objectsToEnableAfterRepeat, false);

            cycleParts.ForEach((a) =>
            {
                a.Stop();
                a.event_finished -= CyclePartFinished;
                a.event_animEvent -= EnableProduction;
            });
            // Raised after every part is stopped and unsubscribed.
            if (event_finished != null) event_finished(this);
        }

        /// <summary>
        /// Completed passes through the chain since Play.
        /// </summary>
        private int playedCount;

        private void CyclePartFinished(BuildingAnimationCyclePart part)
        {
            // The finished part's position picks the next one. With three parts, finishing index 1
            // plays index 2, and finishing index 2 ends a pass and plays index 0.
            int indexCurPart = cycleParts.IndexOf(part);
            if (indexCurPart == cycleParts.Count - 1)
            {
                // Example: with repeatCount 3 and two after-repeat objects, pass 1 enables element
                // 0, pass 2 enables element 1, and pass 3 enables nothing and calls Stop without
                // restarting the chain.
                if (playedCount < objectsToEnableAfterRepeat.Count)
                    ToggleObject(objectsToEnableAfterRepeat[playedCount], true);
                playedCount++;

                if (repeatCount != -1 && playedCount == repeatCount)
                {
                    Stop();
                    return;
                }
                // Set to -1 so the shared step below restarts the chain at index 0.
                indexCurPart = -1;
            }

            cycleParts[indexCurPart + 1].Play();
        }

        /// <summary>
        /// Runs on a part's frame event that has empty info. It turns on the current pass's
        /// after-repeat object early, before CyclePartFinished reaches the end of the pass.
        /// </summary>
        public void EnableProduction(BuildingAnimationCyclePart part)
        {
            if (playedCount < objectsToEnableAfterRepeat.Count)
                ToggleObject(objectsToEnableAfterRepeat[playedCount], true);
        }

        private void ToggleObjects(List<UnityEngine.Object> objects, bool isEnabled)
        {
            objects.ForEach((a) => { ToggleObject(a, isEnabled); });
        }

        /// <summary>
        /// Switches an object by its type: a GameObject through its active state, a particle system
        /// by playing or stopping it, and any other object as a Behaviour. Null entries are
        /// skipped.
        /// </summary>
        public static void ToggleObject(UnityEngine.Object obj, bool isEnabled)
        {
            if (obj == null) return;
            if (obj is GameObject)
            {
                (obj as GameObject).SetActive(isEnabled);
            }
            else if (obj is ParticleSystem)
            {
                if (isEnabled) (obj as ParticleSystem).Play();
                else (obj as ParticleSystem).Stop();
            }
            else
            {
                (obj as Behaviour).enabled = isEnabled;
            }
        }

        void Update()
        {
            // Ticks each part whose isPlaying flag is set. Parts still waiting out their delay
            // return early because isStarted is false.
            cycleParts.Where(a => a.isPlaying).Do(a => a.Update());
        }
    }

    /// <summary>
    /// One step of a building animation. After its delay it starts its sprite animators, legacy
    /// animations and objects, and it reports finished once Update sees none of them playing.
    /// </summary>
    [System.Serializable]
    public class BuildingAnimationCyclePart
    {
        public event Action<BuildingAnimationCyclePart> event_finished;
        public event Action<BuildingAnimationCyclePart> event_animEvent;

        /// <summary>
        /// True from Play until Reset, including the delay period.
        /// </summary>
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Seconds between Play and PlayImmediately.
        /// </summary>
        public float delay;
        public List<tk2dSpriteAnimator> anims;
        /// <summary>
        /// Paired by index with legacyAnims_clips; PlayImmediately falls back to the default clip
        /// when no matching clip is found.
        /// </summary>
        public List<Animation> legacyAnims;
        public List<AnimationClip> legacyAnims_clips; //имя анимации идентично имени клипа
        public List<UnityEngine.Object> objectsToEnable;
        /// <summary>
        /// Looked up by name, using a frame's event info, in HandleAnimationEvent.
        /// </summary>
        public List<ObjectEnabledByTrigger> objectsToEnableByTriggers;
        
        /// <summary>
        /// Set once the delay has elapsed. Until then Update ignores the part, so it cannot be
        /// judged finished before anything starts.
        /// </summary>
        private bool isStarted = false;
        
        private bool isClipFinished = false;
        
        private bool isAnimsFinished = false;

        [System.Serializable]
        public class ObjectEnabledByTrigger
        {
            /// <summary>
            /// Matched against the frame event's info string.
            /// </summary>
            public string name;
            public int info_int;
            public UnityEngine.Object obj;
        }

        public void Play()
        {
            isPlaying = true;
            // isPlaying is set before the delay, so the owner already ticks this part; Update
            // still waits on isStarted.
            Schedule.Action(PlayImmediately, delay, true);
        }

        public void Stop()
        {
            // Only the objects are turned off here; Reset detaches the animator handlers.
            objectsToEnable.ForEach((a) => BuildingAnimation.ToggleObject(a, false));
            Reset();
        }

        private void PlayImmediately()
        {
            isStarted = true;

            anims.ForEach(a =>
            {
                // Attached on each start and detached in Reset, which both Stop and Finish reach.
                a.AnimationCompleted += HandleAnimationFinished;
                a.AnimationEventTriggered += HandleAnimationEvent;
                a.Play();
                // Wrap mode is forced to Once after Play so the clip ends and Playing turns false,
                // which is what lets Update detect completion.
                a.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
            });

            for (int i = 0; i < legacyAnims.Count; i++)
            {
                var legacyAnim = legacyAnims[i];
                // The clip list may be shorter than the animation list; missing entries become
                // null.
                var legacyAnim_clip = legacyAnims_clips.Count > i ? legacyAnims_clips[i] : null;

                // Plays the named clip only if the Animation holds it; otherwise the Animation's
                // default clip plays.
                if (legacyAnim_clip != null && legacyAnim.GetClip(legacyAnim_clip.name) != null)
                {
                    legacyAnim.Play(legacyAnim_clip.name);
                }
                else
                {
                    legacyAnim.Play();
                }
            }

            objectsToEnable.ForEach((a) => BuildingAnimation.ToggleObject(a, true));
        }

        private void HandleAnimationFinished(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
        {
        }

        /// <summary>
        /// Empty event info is the production signal forwarded to the owner. Non-empty info names
        /// an ObjectEnabledByTrigger whose particle system is restarted; unknown names and other
        /// object types are ignored.
        /// </summary>
        void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int curFrame)
        {
            string eventInfo = clip.frames[curFrame].eventInfo;
            
            if (String.IsNullOrEmpty(eventInfo))
            {
                if (event_animEvent != null)
                    event_animEvent(this);
            }
            else
            {
                var trigger = objectsToEnableByTriggers.FirstOrDefault((a) => a.name == eventInfo);
                if (trigger != null && trigger.obj is ParticleSystem)
                {
                    ParticleSystem particles = trigger.obj as ParticleSystem;
                    // Stop then Play restarts the effect from the beginning even while it is still
                    // emitting.
                    particles.Stop();
                    particles.Play();
                }
            }
        }
        
        /// <summary>
        /// Stops first, so handlers are detached and isPlaying is false before listeners start the
        /// next part.
        /// </summary>
        private void Finish()
        {
            Stop();
            if (event_finished != null) event_finished(this);
        }
        
        public void Update()
        {
            // Skips parts that are still in their delay or already reset.
            if (!isPlaying || !isStarted) return;

            // Finishes only when no sprite animator and no legacy animation is playing. With both
            // lists empty, a part finishes on its first started tick.
            if (anims.Any(a => a.Playing))
            {
            }
            else if (legacyAnims.Any(a => a.isPlaying))
            {
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// Clears both flags, so Update ignores the part until the next Play.
        /// </summary>
        public void Reset()
        {
            isPlaying = false;
            isStarted = false;

            anims.ForEach(a =>
            {
                a.AnimationCompleted -= HandleAnimationFinished;
                a.AnimationEventTriggered -= HandleAnimationEvent;
            });
        }
    }
}
