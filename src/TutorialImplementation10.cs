/*
 * The hall button finds a Hall by raycasting from the button along its forward axis for up to 1000
 * units. It then subscribes to that Hall's work-finished event, and the handler unsubscribes and
 * advances once. OnDisable removes a subscription that has not fired yet.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation10 : TutorialImplementation
    {
        private Hall cachedHall;
        private bool workFinishedEventAssociated;

        private void Start()
        {
            workFinishedEventAssociated = false;
        }
        void OnDisable()
        {
            if (cachedHall != null && workFinishedEventAssociated)
            {
                workFinishedEventAssociated = false;
                cachedHall.workFinished_event -= WorkFinished_handler;
            }
        }

        void OnHallBtn_clicked(tk2dUIItem btn)
        {
            // RaycastAll results are not sorted by distance, so the Hall found is the first in
            // array order. When no hit has a Hall, cachedHall ends as null.
            RaycastHit[] hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward, 1000);
            for (int i = 0; i < hits.Length; ++i)
            {
                cachedHall = hits[i].collider.GetComponent<Hall>();
                if (cachedHall != null)
                    break;
            }
            ObjButton_Clicked(btn);
            HideCurrent();

            workFinishedEventAssociated = true;
            cachedHall.workFinished_event += WorkFinished_handler;
            GameGUIManager.I.UIBlockerSetActive(false);
        }

        /// <summary>
        /// Removing itself first means a later work-finished call does not advance the tutorial
        /// again.
        /// </summary>
        private void WorkFinished_handler()
        {
            workFinishedEventAssociated = false;
            cachedHall.workFinished_event -= WorkFinished_handler;
            Next();
        }
    }
}
