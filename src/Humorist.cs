/*
 * A worker unit whose work step lasts a fixed amount of game time set by its house level, not by
 * the requested duration. Its character model stays hidden from arriving at the work object until
 * it heads home.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Humorist : Unit
    {

 
        /// <summary>
        /// Work time: 20 at house level 1, 30 at level 2, 40 at level 3, and 20 with no house or
        /// any other level.
        /// </summary>
        private float SpeedUpTime
        {
            get
            {
                if (objectHouse == null)
                    return 20;


                if (objectHouse.level == 1)
                    return 20;

                if (objectHouse.level == 2)
                    return 30;

                if (objectHouse.level == 3)
                    return 40;


                return 20;
            }
        }
        protected override IEnumerator AnimateWork(float duration, Action callback)
        {
            PlayAnimation(ActionType.Act_None, "idle");
            float currentTime = 0f;
            // Read once, so a house upgrade during work does not change this run.
            float maxTime = this.SpeedUpTime;

            PlayAnimation(currentAction, "Work");
            CallSoundAccordingToAction(currentAction);

            while (currentTime < maxTime)
            {
                // Plain game delta with no work-speed boost. With a level 2 house and a delta of
                // 0.5, the loop ends after 60 frames.
                currentTime += AppTimer.I.gameDTime;

                if (currWorkPanel != null)
                    currWorkPanel.UpdateFill(maxTime, currentTime);
                yield return null;

            }

            if (callback != null)
                callback();
        }

        protected override void OnWorkObjectReached()
        {
            // Hidden before the base logic runs, because the base logic starts AnimateWork.
            SetVisibleCharacterModel(false);
            base.OnWorkObjectReached();
        }

        protected override void RunToHouse()
        {
            SetVisibleCharacterModel(true);
            base.RunToHouse();
        }

    }
}
