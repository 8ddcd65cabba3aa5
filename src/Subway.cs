/*
 * Models paired subway portals. Each portal pairs with another on Init through a static waiting
 * list, and SetState mirrors each new stage to the partner. Once at stage3, an object entering the
 * partner is moved onto this portal's work point. Sprite names come from two orientation fields
 * plus the stage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Subway : BaseBuilding
    {
        /// <summary>
        /// Values start at 0, unlike the quest stages; the sprite suffix is spelled out per case
        /// rather than taken from the value.
        /// </summary>
        public enum State
        {
            stage1      = 0,
            stage2      = 1,
            stage3      = 2
        }

        private State currentState;
        /// <summary>
        /// Static, so shared by every Subway: it holds portals still waiting for a partner and is
        /// null when none wait.
        /// </summary>
        private static List<Subway> portalsHaventOtherPortal;
        private Subway otherPortal;
        public bool isActivated
        {
            get
            {
                if (currentState == State.stage3)
                    return true;
                return false;
            }
        }
        public State CurrentState
        {
            get { return currentState; }
        }

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // A portal that is already paired skips the queue, so it is not queued a second time.
            if (otherPortal == null)
            {
                FindOtherPortal();
            }
            SetState(State.stage1, true);
        }

        public void SetState(State state, bool isRetranslateState)
        {
            currentState = state;
            string spriteName = "subway_";
            // Example: additionalInfo_1 = 1 and additionalInfo_2 = 0 give "subway_vertical_left_",
            // then "stage_2" for stage2.
            if (additionalInfo_1 == 1)
            {
                spriteName += "vertical_";
            }
            else
            {
                spriteName += "horizontal_";
            }

            if (additionalInfo_2 == 1)
            {
                spriteName += "right_";
            }
            else
            {
                spriteName += "left_";
            }

            switch (state)
            {
                case State.stage1:
                    spriteObject.SetSprite(objectsAtlas, spriteName + "stage_1");
                    // The mirrored call passes false, so the partner updates without echoing back,
                    // which would otherwise recurse without end.
                    if (isRetranslateState && otherPortal != null)
                    {
                        otherPortal.SetState(State.stage1, false);
                    }
                    break;
                case State.stage2:
                    spriteObject.SetSprite(objectsAtlas, spriteName + "stage_2");
                    if (isRetranslateState && otherPortal != null)
                    {
                        otherPortal.SetState(State.stage2, false);
                    }
                    break;
                case State.stage3:
                    spriteObject.SetSprite(objectsAtlas, spriteName + "stage_3");
                    if (isRetranslateState && otherPortal != null)
                    {
                        otherPortal.SetState(State.stage3, false);
                    }
                    break;
            }

            spriteObject.ForceCreateCollider();
        }

        /// <summary>
        /// Pairs with the first waiting portal, or joins the queue if none is waiting. With an odd
        /// number of portals, the last one stays unpaired, and is dropped once its level is gone.
        /// </summary>
        private void FindOtherPortal()
        { 
            if (portalsHaventOtherPortal != null)
            {
                // Unity's null check also matches destroyed portals, so entries from an unloaded
                // level are purged before pairing.
                portalsHaventOtherPortal.RemoveAll(p => p == null);
                // Pairing is first-come in Init order: the first and second portals pair, and the
                // third waits for the fourth.
                otherPortal = portalsHaventOtherPortal.Count > 0 ? portalsHaventOtherPortal[0] : null;
                if (otherPortal != null)
                {
                    otherPortal.otherPortal = this;
                    portalsHaventOtherPortal.Remove(otherPortal);
                    if (portalsHaventOtherPortal.Count == 0)
                    {
                        // An emptied list is reset to null, so the next portal creates a fresh one
                        // and queues itself.
                        portalsHaventOtherPortal = null;
                        return;
                    }
                    return;
                }
            }
            if (portalsHaventOtherPortal == null)
            {
                portalsHaventOtherPortal = new List<Subway>();
            }
            portalsHaventOtherPortal.Add(this);
        }

        /// <summary>
        /// Does nothing until this portal reaches stage3. After that it plays the launch sound and
        /// moves the object to this portal's visual work point in x and y, keeping the object's own
        /// z.
        /// </summary>
        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            if (!isActivated)
                return;
            AudioManager.I.PlaySound(AudioClipId.sound_launch_metro);
            obj.transform.position = new Vector3(fakeWorkPoint.visualPoint.position.x,
                                                    fakeWorkPoint.visualPoint.position.y,
                                                    obj.transform.position.z);
        }
        private void CreateUnitTeleportedEffect()
        {
            // Places the effect at this portal with z lowered by 20.
            effectPos = transform.position;
            effectPos.z -= 20f;
            effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos);
        }
    }
}
