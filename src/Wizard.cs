/*
 * A unit that works by casting: the cast animation's events end the work, not a timer, and the
 * animation speed is set so a cast lasts the action time. SpawnCastEffect and CastEffectEnded,
 * fired from the animation, show a temporary effect, start a Sleepyhead or Troll death animation
 * after a delay of 1, and set needToStopWork. Every completed job sends the wizard straight home.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Wizard : Unit
    {
        public ParticleSystem effect_cast;
        public AnimationClip castClip;

        protected override void OnWorkComplete()
        {
            // Set before the base logic, so the wizard runs home instead of idling and is marked
            // free first.
            needToReturnHomeAfterWork = true;
            isFree = true;
            base.OnWorkComplete();
        }

        protected override IEnumerator AnimateWork(float duration, Action callback)
        {
            // Makes the base loop wait for needToStopWork instead of counting up to duration.
            objectToWorkHaveAnimation = true;
            return base.AnimateWork(duration, callback);
        }

        //animation callback Unity
        public void SpawnCastEffect()
        {
            ParticleSystem effectInst = GameObject.Instantiate(effect_cast.gameObject).GetComponent<ParticleSystem>();
            // The effect copy is placed at the target, offset by -10 on z.
            effectInst.transform.position = target.transform.position + new Vector3(0, 0, -10);
            effectInst.gameObject.SetActive(true);
            effectInst.Clear();
            effectInst.Play();
            // The copy is destroyed after 4 seconds.
            GameObject.Destroy(effectInst.gameObject, 4);

            if (target is Sleepyhead)
            {
                Schedule.Action(
                    () =>
                    {
                        (target as Sleepyhead).PlayDeathAnim();
                    }, 1f, true);
            }

            if (target is Troll)
            {
                Schedule.Action(
                    () =>
                    {
                        (target as Troll).PlayDeathAnim();
                    }, 1f, true);
            }
        }

        //animation callback Unity
        public void CastEffectEnded()
        {
            // Read by the base AnimateWork loop, which then finishes the work.
            needToStopWork = true;
        }

        /// <summary>
        /// Cast speed is clip length over boosted action time. A 2 second clip with action time 8
        /// and coefficient 2 gives 2 / 4 = 0.5.
        /// </summary>
        public override float GetAnimationSpeed(int animNameHash)
        {
            if (animNameHash == Animator.StringToHash("Base Layer.druidCast"))
            {
                float duration = ObjectsDataManager.I.GetActionTime(target.ObjectType, currentAction, target);
                duration /= BoostsManager.I.WorkSpeedCoeff;
                return castClip.length / duration;
            }
            else
                return base.GetAnimationSpeed(animNameHash);
        }

        /// <summary>
        /// Build, upgrade, enable, remove and demolish all use the cast animation; other actions use the base choice.
        /// </summary>
        protected override string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
        {
            // Anything not listed falls through to the base animation choice.
            string actionName = null;
            if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade || action == ActionType.Acr_Obj_Enable ||
               action == ActionType.Act_Obst_Remove || action == ActionType.Act_Obj_Demolish)
                actionName = "druidCast";

            if (string.IsNullOrEmpty(actionName))
                actionName = base.GetAnimationNameAndEnableObjects(action, animName);

            return actionName;
        }

        /// <summary>
        /// Empty, so starting work plays no sound; the cast sound comes from the animation event.
        /// </summary>
        protected override void CallSoundAccordingToAction(ActionType action)
        {
        }
    }
}
