/*
 * Pairs two cable-car stations and carries units between them. Stations that share
 * additionalInfo_1 are linked through a static waiting list as they are initialised. Restore on
 * one station draws the rope to its partner and starts a coroutine that moves the cabin back and
 * forth. Units reported through HandleMoveableObjectEnteredOtherPortal are paused, hidden and
 * queued on the partner, and Teleport releases them when the cabin reaches a station.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace TimeManagerEngine
{
    public class Cableway : BaseBuilding
    {
        [HideInInspector]
        public bool isActivated;
        public GameObject Cabin;
        public LineRenderer Rope;
        public Transform LeftStationRopeStart;
        public Transform RightStationRopeFinish;
        public Transform CabinLeftStation;
        public Transform CabinRightStation;
        /// <summary>
        /// Direction of the cabin; flipped on each arrival.
        /// </summary>
        private bool toRight = true;

        [SerializeField]
        public float speed = 5f;
        /// <summary>
        /// Units held until the cabin arrives; filled by the partner station's
        /// HandleMoveableObjectEnteredOtherPortal.
        /// </summary>
        private List<BaseMoveableObject> unitsWaiting = new List<BaseMoveableObject>();

        private Cableway otherPortal;
        private Vector3 dir = Vector3.zero;
        /// <summary>
        /// Stations still waiting for a partner, shared by all instances; set to null once it is
        /// empty.
        /// </summary>
        static List<Cableway> portalsHaventOtherPortal;
        public ParticleSystem sparkleParticles;
        [HideInInspector]
        public bool isRestore = false;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // additionalInfo_1 also serves as the pairing key in FindOtherPortal.
            isActivated = additionalInfo_1 != 1;
            spriteObject.ForceCreateCollider();
            // Code 1 marks a ruined station, which loses its cabin and mesh collider.
            if (additionalInfo_2 == 1)
            {
                spriteObject.SetSprite("station_destroy_2");
                Destroy(Cabin);
                Destroy(this.gameObject.GetComponent<MeshCollider>());
            }
            if (otherPortal == null)
            {
                FindOtherPortal();
            }
        }

        private void FindOtherPortal()
        {
            if (portalsHaventOtherPortal != null)
            {
                // The second station with a given key links both ways and leaves the list, while
                // the first one waits in it. Example: keys 4, 7, 4 leave only the station with key
                // 7 waiting.
                if ((otherPortal = portalsHaventOtherPortal.FirstOrDefault(x => x.additionalInfo_1.Equals(this.additionalInfo_1))) != null)
                {
                    otherPortal.otherPortal = this;

                    portalsHaventOtherPortal.Remove(otherPortal);
                    if (portalsHaventOtherPortal.Count == 0)
                        portalsHaventOtherPortal = null;

                    return;
                }
            }

            if (portalsHaventOtherPortal == null)
            {
                portalsHaventOtherPortal = new List<Cableway>();
            }

            portalsHaventOtherPortal.Add(this);
        }

        /// <summary>
        /// Called on the station used as the left end: its rope start and the partner's right
        /// finish set the rope, only this station runs CabinMovement, and both stations are marked
        /// restored.
        /// </summary>
        public void Restore()
        {
            sparkleParticles.Play();
            spriteObject.SetSprite(objectsAtlas, "station_1");
            otherPortal.spriteObject.SetSprite(objectsAtlas, "station_2");
            Rope.SetPosition(0, LeftStationRopeStart.position);
            Rope.SetPosition(1, otherPortal.RightStationRopeFinish.position);
            Rope.enabled = true;
            Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway");
            Cabin.transform.position = CabinLeftStation.position;
            StartCoroutine(CabinMovement());
            this.spriteObject.ForceCreateCollider();
            isRestore = true;
            otherPortal.isRestore = true;
        }

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            // Before restoration, units pass by unaffected.
            if (!isRestore)
            {
	            return;
            }
            obj.SetPause(true);
            obj.SetVisibleCharacterModel(false);
            otherPortal.unitsWaiting.Add(obj);
            AudioManager.I.PlaySound(AudioClipId.sound_portal);
        }

        private void Teleport(BaseMoveableObject obj)
        {
            // Keeps the unit's own z and takes x and y from the partner station.
            obj.transform.position = new Vector3(otherPortal.transform.position.x, otherPortal.transform.position.y, obj.transform.position.z);
            obj.ContinueRunAnimation();
            obj.SetPause(false);
            obj.SetVisibleCharacterModel(true);
        }

        IEnumerator CabinMovement()
        {
	        while (true)
            {
                if (toRight)
                {
                    dir = (otherPortal.CabinRightStation.position - Cabin.transform.position).normalized;

                    // The step is speed times the game time scale per frame, not per second; with
                    // speed 5 and scale 1 the cabin moves 5 units each frame.
                    Cabin.transform.position += dir * speed * AppTimer.I.gameTimeScale;
                    // Within 10 units counts as arrived: the cabin turns back and this station's
                    // queue is released.
                    if ((Vector3.Distance(Cabin.transform.position, otherPortal.CabinRightStation.position) < 10))
                    {
                        toRight = false;
                        foreach (var unit in unitsWaiting)
                        {
                            Teleport(unit);
                        }
                        unitsWaiting.Clear();
                    }
                }
                else
                {
                    dir = (CabinLeftStation.position - Cabin.transform.position).normalized;

                    Cabin.transform.position += dir * speed * AppTimer.I.gameTimeScale;
                    if ((Vector3.Distance(Cabin.transform.position, CabinLeftStation.position) < 10))
                    {
                        toRight = true;

                        // At the left station the partner's queue is released through the
                        // partner's Teleport, which moves those units to this station.
                        foreach (var unit in otherPortal.unitsWaiting)
                        {
                            otherPortal.Teleport(unit);
                        }
                        otherPortal.unitsWaiting.Clear();
                    }
                }
                yield return null;
            }
        }
    }
}
