/*
 * A clickable scene object. It opens an info panel after the pointer hovers for showInfoDelay
 * seconds, and hides the panel on hover-out or click. Each click also toggles a task-queue flag,
 * and the object can pulse its scale. The hover and click handlers only set flags, while Update
 * reads those flags every frame and does the actual showing and hiding. It also starts and ends
 * the work effects for build, upgrade and some obstacle-removal actions.
 */
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectionSceneObject : BaseObject
    {

        [Header("CollectionSceneObject Fields")]
        private tk2dUIItem UIItem;
        protected bool isNeedShowInfo = false;
        protected bool isInfoShowed = false;
        protected float showInfoDelay = 0.5f;
        protected float currShowInfoDelay = 0;

        bool m_IsInTaskQueue = false;
        bool highlightIsInProgress = false;
        protected Vector3 effectPos = Vector3.zero;
        protected EffectBase effect;
        public bool IsInTaskQueue {
            get {
                return m_IsInTaskQueue;
            }
        }

        public override void Init (ObjectType objType)
        {
            base.Init (objType);
            
        }


        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps a disabled object from getting
        /// click or hover callbacks. It also avoids a second subscription when the object is
        /// re-enabled.
        /// </summary>
        void OnEnable () {
            uiItem.OnClick += HandleOnClick;
            uiItem.OnHoverOver += HandleOnHoverOver;
            uiItem.OnHoverOut += HandleOnHoverOut;
        }

        void OnDisable () {
            uiItem.OnClick -= HandleOnClick;
            uiItem.OnHoverOver -= HandleOnHoverOver;
            uiItem.OnHoverOut -= HandleOnHoverOut;
        }

        /// <summary>
        /// A click selects the object and flips the queue flag, so a second click flips it back.
        /// Clearing isNeedShowInfo makes the next Update hide a panel that is showing.
        /// </summary>
        void HandleOnClick () {
            GameLogicManager.I.SelectObject (this);
            isNeedShowInfo = false;
            m_IsInTaskQueue = !m_IsInTaskQueue;
        }

        /// <summary>
        /// Resets the delay counter, so each new hover waits the full delay again.
        /// </summary>
        void HandleOnHoverOver () {
            currShowInfoDelay = 0;
            isNeedShowInfo = true;
        }

        void HandleOnHoverOut () {
            isNeedShowInfo = false;
        }

        protected virtual void Update () {
            // Shows the info panel once the pointer has stayed showInfoDelay seconds, and hides it
            // when the pointer leaves or a click takes over.
            if (isNeedShowInfo && !isInfoShowed) {
                currShowInfoDelay += Time.deltaTime;
                if (currShowInfoDelay >= showInfoDelay) {
                    InfoPanelManager.I.ShowInfoPanel(this);
                    isInfoShowed = true;
                }
            }
            else if (!isNeedShowInfo && isInfoShowed) {
                HideInfoPanel();
            }
        }

        void HideInfoPanel () {
            InfoPanelManager.I.HideInfoPanel();
            isInfoShowed = false;
            isNeedShowInfo = false;
        }

        public void SmoothHighlight (float deltaScale = 0.5f, float time = 0.5f) {
            // While a highlight is running, further calls return at once, so pulses never overlap.
            if (highlightIsInProgress) return;
            StartCoroutine(coroutine_SmoothHighlight (deltaScale, time));
        }

        IEnumerator coroutine_SmoothHighlight (float deltaScale, float time) {
            highlightIsInProgress = true;
            Vector3 startScale = transform.localScale;
            float deltaTime_oneTick = 0.01f;
            // The tick count is the truncated ratio of time to 0.01. With 50 ticks, ticks 1 to 24
            // grow and ticks 25 to 50 shrink, so the scale dips two steps below its start until
            // the final reset restores startScale. A time under 0.01 gives 0 ticks, an infinite
            // step and no loop iterations.
            int totalTicksCount = (int)(time / deltaTime_oneTick);
            Vector3 deltaScale_oneTick = new Vector3 (deltaScale / totalTicksCount, deltaScale / totalTicksCount, deltaScale / totalTicksCount);
            int passedTicksCount = 0;
            while (passedTicksCount < totalTicksCount) {
                passedTicksCount++;
                if (passedTicksCount < totalTicksCount / 2) {
                    transform.localScale += deltaScale_oneTick;
                }
                else {
                    transform.localScale -= deltaScale_oneTick;
                }

                // WaitForSeconds lasts at least one frame, so at low frame rates the pulse takes
                // longer than time.
                yield return new WaitForSeconds (deltaTime_oneTick);
            }

            transform.localScale = startScale;
            highlightIsInProgress = false;
        }

        void Create_StartWorkEffect() {
            if (ObjectType == ObjectType.Obj_Castle) {
                return;
            }

            // The effect is cleared before the tree check, so the four tree-like types end up with
            // no effect. Castle returns earlier and keeps any effect it had.
            effect = null;

            if (ObjectType == ObjectType.Obj_MagicTree 
                || ObjectType == ObjectType.Obj_GardenTree
                || ObjectType == ObjectType.Obj_DeadTree
                || ObjectType == ObjectType.Obj_JackLantern)
            {
                return;
            }

            // Removing obstacles counts as building work only for object types numerically between
            // Obst_Stone01 and Obst_Wood03, so it depends on enum order.
            if (currentAction_passive == ActionType.Act_Obj_Build || currentAction_passive == ActionType.Act_Obj_Upgrade ||
                (currentAction_passive == ActionType.Act_Obst_Remove && (int)ObjectType >= (int)ObjectType.Obst_Stone01 && (int)ObjectType <= (int)ObjectType.Obst_Wood03)) 
            {
                effectPos = transform.position;
                effectPos.z -= 40;
                effect = EffectManager.I.CreateEffect(EffectType.kEffect_BuildingLoop, effectPos, null, true);
            }
        }

        void Create_EndWorkEffect() {
            // There is nothing to end when no loop effect was started, which also covers the tree
            // types.
            if (effect == null) {
                return;
            }

            if (ObjectType == ObjectType.Obj_Castle)
            {
                return;
            }

            effect.Stop ();
            effect = null;
            effectPos = transform.position;
            effectPos.z -= 40;
            // Build and the qualifying obstacle removals end with the BuildingEnd effect, and
            // upgrade ends with BuildingLevelUp. Other actions only stop the loop.
            if (currentAction_passive == ActionType.Act_Obj_Build ||
                (currentAction_passive == ActionType.Act_Obst_Remove && (int)ObjectType >= (int)ObjectType.Obst_Stone01 && (int)ObjectType <= (int)ObjectType.Obst_Wood03)) {
                EffectManager.I.CreateEffect(EffectType.kEffect_BuildingEnd, effectPos, null, true);
            }
            else if (currentAction_passive == ActionType.Act_Obj_Upgrade) {
                EffectManager.I.CreateEffect(EffectType.kEffect_BuildingLevelUp, effectPos, null, true);
            }
        }

        /// <summary>
        /// Averages the world positions of the points' visual transforms. An empty list divides by
        /// zero and returns NaN components.
        /// </summary>
        Vector3 CenterOfPoints(List<WorkPoint> points) {
            Vector3 sum = Vector3.zero;
            float cnt = 0;
            foreach (WorkPoint p in points) {
                sum += p.visualPoint.transform.position;
                cnt++;
            }

            return sum / cnt;
        }
        
    }
}
