/*
 * Awake sets the movement-speed boost's cooldown to 0.1 seconds. Update then hides the current
 * step and advances once, the first frame BoostsManager's movement-speed coefficient differs from
 * 1.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation07 : TutorialImplementation
    {
        protected override void Awake()
        {
            base.Awake();
            BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].RemainingCooldownTime = 0.1f;
        }

        private bool firstStep = true;

        void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            Next();
        }


        void  Update()
        {
            if (firstStep && BoostsManager.I.MovementSpeedCoeff != 1f)
            {
                HideCurrent();
                Next();
                firstStep = false;
            }
        }
    }
}
