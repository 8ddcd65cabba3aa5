/*
 * Shared behaviour for interactive map objects: clicks and hovers from uiItem drive a delayed info
 * panel and a task-queue toggle, and the object runs its work cycle on its work points. Units take
 * the nearest free WorkPoint and report in through WorkerArrived. Once the arrived count equals
 * neededWorkers, the object starts work, plays its animation and effect, and shows a progress
 * panel at the centre of its points. WorkFinished undoes this when the last arrived worker leaves,
 * then raises workFinished_event. The progress panels of all instances share one static list so
 * that overlapping panels can be pushed apart.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
    /// <summary>
    /// Базовый класс для всех объектов, которые лежат на карте (все кроме сфер) и имеют какое-либо взаимодействие
    /// </summary>
    public class BaseMapObject : BaseObject
    {
        #region Fields
        /// <summary>
        /// Slots a worker can occupy; arrival is counted across all of them, and their number need
        /// not equal neededWorkers.
        /// </summary>
        [Header("BaseMapObject Fields")]
        public List<WorkPoint> workPoints;
        /// <summary>
        /// Optional; when null, work runs without animation and OnWorkAnimFinished is never
        /// subscribed, and a repeatCount of -1 keeps the units' objectToWorkHaveAnimation false.
        /// </summary>
        public BuildingAnimation workAnim;
        /// <summary>
        /// Static, so it holds the progress panels of every map object at once;
        /// CheckPanelsIntersection compares them with each other, and WorkFinished removes an
        /// object's own panel.
        /// </summary>
        private static List<WorkPanel> workPanels = new List<WorkPanel>();
        #endregion

        #region Properties
        #region public
        /// <summary>
        /// Number of arrived workers that starts the work; WorkFinished resets it to 0, which keeps
        /// IsAllWorkersArrived false until it is set again.
        /// </summary>
        public int neededWorkers { get; set; }

        /// <summary>
        /// Все ли работники уже стоят на рабочих местах
        /// </summary>
        public bool IsAllWorkersArrived
        {
            get
            {
                // Zero means no job is pending, so it counts as not arrived rather than as
                // trivially complete.
                if (neededWorkers == 0)
                {
	                return false;
                }
                // Example: neededWorkers 2 with one point flagged arrived gives 1 against 2, so
                // false, and the second arrival makes it true; more arrived points than needed
                // also gives false.
                return workPoints.Where(a => a.isWorkerArrived).Count() == neededWorkers;
            }
        }
        #endregion

        #region private and protected
        /// <summary>
        /// Hover state: isNeedShowInfo is the request, isInfoShowed says whether the panel is up,
        /// and currShowInfoDelay is the game time hovered so far, compared against showInfoDelay.
        /// </summary>
        protected bool isNeedShowInfo;
        protected bool isInfoShowed;
        protected float currShowInfoDelay;
        protected float showInfoDelay = 0.5f;
        
        /// <summary>
        /// Points whose workers have reported in; cleared when the work finishes.
        /// </summary>
        private List<WorkPoint> arrivedPoints = new List<WorkPoint>();
        /// <summary>
        /// This object's progress panel, created on the first timed job and destroyed in
        /// WorkFinished.
        /// </summary>
        private WorkPanel currWorkPanel;

        /// <summary>
        /// Находится ли данный объект в очереди заданий (помечен ли как нужно что-либо с ним сделать)
        /// </summary>
        private bool m_IsInTaskQueue;
        /// <summary>
        /// Flipped by each click, so a second click takes the object out of the queue again.
        /// </summary>
        public bool IsInTaskQueue
        {
            get { return m_IsInTaskQueue; }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Delegates id taking objects from queue when current object work is finished
        /// </summary>
        public event System.Action workFinished_event;
        #endregion

        #region Methods 
        #region unity functions
        private void OnEnable()
        {
            // These subscriptions mirror OnDisable, so a disabled object gets no input and the
            // handlers are not added twice when it is enabled again.
            uiItem.OnClick += HandleOnClick;
            uiItem.OnHoverOver += HandleOnHoverOver;
            uiItem.OnHoverOut += HandleOnHoverOut;
        }

        private void OnDisable()
        {
            uiItem.OnClick -= HandleOnClick;
            uiItem.OnHoverOver -= HandleOnHoverOver;
            uiItem.OnHoverOut -= HandleOnHoverOut;
        }

        protected virtual void Update()
        {
            // The delay only builds up while the manager allows a panel for this object, and it
            // uses game delta time; with showInfoDelay 0.5 the panel appears after half a second
            // of hovering.
            if (isNeedShowInfo && !isInfoShowed && ActionPanelsManager.I.IsCanShowInfo(this))
            {
                currShowInfoDelay += AppTimer.I.gameDTime;
                if (currShowInfoDelay >= showInfoDelay)
                {
                    // Halls show their own panel instead of the shared InfoPanelManager one.
                    if (ObjectType == ObjectType.Obj_Hall)
                    {
                        (this as Hall).ShowInfoPanel();
                    }
                    else
                    {
                        InfoPanelManager.I.ShowInfoPanel(this);
                    }
                    isInfoShowed = true;
                }
            }
            else if (!isNeedShowInfo && isInfoShowed)
            {
	            // Runs once the hover has ended, or a click has cancelled the request, while a
	            // panel is up.
	            HideInfoPanel();
            }
        }
        #endregion

        #region other
        /// <summary>
        /// Besides the base initialisation, empties the shared workPanels list, which forgets the
        /// panels of every instance, not just this one.
        /// </summary>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // чистим, если вдруг обжект был переиспользован
            workPanels.Clear();
        }

        public override WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
        {
            // Orders the points by squared distance to the worker, which gives the same order as
            // true distance without a square root, and returns the nearest free one, or null when
            // all are taken.
            return workPoints.SortBy((a, b) => Vector3.SqrMagnitude(a.visualPoint.position - workerPosition).CompareTo(Vector3.SqrMagnitude(b.visualPoint.position - workerPosition)) < 0).FirstOrDefault(a => a.IsFree);
        }

        private void HandleOnClick()
        {
            GameLogicManager.I.SelectObject(this);
            // по нажатию на объект на время скрываем инфопанель
            isNeedShowInfo = false;
            m_IsInTaskQueue = !m_IsInTaskQueue;
        }

        private void HandleOnHoverOver()
        {
            currShowInfoDelay = 0;
            isNeedShowInfo = true;
        }

        private void HandleOnHoverOut()
        {
            isNeedShowInfo = false;
        }

        /// <summary>
        /// Routes hiding the same way Update routes showing, then clears both flags so the panel
        /// stays hidden until the next hover.
        /// </summary>
        private void HideInfoPanel()
        {
            if (ObjectType == ObjectType.Obj_Hall)
            {
                (this as Hall).HideInfoPanel();
            }
            else
            {
                InfoPanelManager.I.HideInfoPanel();
            }
            isInfoShowed = false;
            isNeedShowInfo = false;
        }

        /// <summary>
        /// Вызывается в случае, когда рабочий уже занял свое место
        /// </summary>
        /// <param name="worker"></param>
        public void WorkerArrived(Unit worker)
        {
            // Set first so that this arrival counts in the IsAllWorkersArrived checks below; with
            // neededWorkers 2 the first arrival only records its point, and the second starts the
            // work.
            worker.workPoint.isWorkerArrived = true;
            
            // ставит true, если работа требует анимаций и если юнит уже дошел до обжекта
	        worker.objectToWorkHaveAnimation = worker.currentAction == ActionType.Act_Obj_Work && workAnim != null && workAnim.repeatCount != -1;

            // если работа требует анимаций и необходимый для работы/постройки/апгрейда работник уже на месте
	        if (workAnim != null && worker.currentAction == ActionType.Act_Obj_Work && IsAllWorkersArrived)
	        {
                // Unsubscribed again in OnWorkAnimFinished, so each play has a single handler.
                workAnim.Play();
				workAnim.event_finished += OnWorkAnimFinished;
            }
	        
            // добавляем в список точек, где уже стоят рабочие
            arrivedPoints.Add(worker.workPoint);
            // если пришли все
            if (IsAllWorkersArrived)
            {
                // начинаем работу
                ObjectsManager.I.HandleWorkStarted(this, currentAction_passive);
                Create_StartWorkEffect();
	            // если работа начинается не мгновенно
                if (GameConsts.GetActionTime(worker.currentAction) > 1)
                {
                    // The panel sits at the average position of all work points, occupied or not;
                    // an existing panel is moved and shown again rather than created anew.
                    Vector3 center = CenterOfPoints(workPoints);
                    if (currWorkPanel == null)
                    {
                        currWorkPanel = Instantiate(ActionPanelsManager.I.workPanel, center, Quaternion.identity).GetComponent<WorkPanel>();
                        workPanels.Add(currWorkPanel);
                    }
                    else
                    {
                        currWorkPanel.transform.position = center;
                        currWorkPanel.gameObject.SetActive(true);
                    }

                    worker.currWorkPanel = currWorkPanel;
                    currWorkPanel.gameObject.SetActive(true);

                    // Runs after placement so the new position is included in the overlap check.
                    CheckPanelsIntersection();
                }
            }
        }

        /// <summary>
        /// Only neighbours in list order are compared: for panels within 200 units whose heights
        /// differ by at most 50, the higher one is raised by the gap plus 10. Example: y 100 and
        /// 130 give len 30, so the panel at 130 moves to 170.
        /// </summary>
        private void CheckPanelsIntersection()
        {
            if (workPanels.Count < 2)
            {
                return;
            }

            for (int i = 0; i < workPanels.Count - 1; ++i)
            {
                if (Vector3.Distance(workPanels[i].transform.position, workPanels[i + 1].transform.position) <= 200)
                {
                    float len = Mathf.Abs(workPanels[i].transform.position.y - workPanels[i + 1].transform.position.y);
                    if (len <= 50)
                    {
                        if (workPanels[i].transform.position.y >= workPanels[i + 1].transform.position.y)
                        {
                            workPanels[i].transform.position += new Vector3(0, len + 10, 0);
                        }
                        else
                        {
                            workPanels[i + 1].transform.position += new Vector3(0, len + 10, 0);
                        }
                    }
                }
            }
        }

        protected virtual void OnWorkAnimFinished(BuildingAnimation obj)
        {
            // Tells the worker on every occupied point to stop, ending the job for all of them at
            // once.
            workPoints.Where(a => a.CurrentWorker != null).Do(a => a.CurrentWorker.needToStopWork = true);
			workAnim.event_finished -= OnWorkAnimFinished;
        }

        /// <summary>
        /// Когда работа закончена
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="action"></param>
        public virtual void WorkFinished(Unit worker, ActionType action)
        {
            // проверяем, нужен ли этот юнит для работы (в случае с постройкой может остаться только один)
            if (workPoints.Count(a => a.CurrentWorker != null && a.isWorkerArrived) == 1 && workPoints.FirstOrDefault(a => a.CurrentWorker != null && a.isWorkerArrived).CurrentWorker == worker)
            {
                // Only when the finishing worker is the single arrived one left does the object
                // finish: with two workers, the first to leave just frees its point and the second
                // runs this block.
                neededWorkers = 0;
                ObjectsManager.I.HandleWorkFinished(this, action);
                Create_EndWorkEffect();
                if (currWorkPanel != null)
                {
                    currWorkPanel.gameObject.SetActive(false);
                    // Removed from the shared list before it is destroyed, so
                    // CheckPanelsIntersection does not reach a destroyed panel.
                    workPanels.Remove(currWorkPanel);
                    Destroy(currWorkPanel.gameObject);
                    currWorkPanel = null;
                }
                arrivedPoints.Clear();
            }
            // This worker's point is freed every time; the setter also clears its arrived flag.
            worker.workPoint.CurrentWorker = null;

            if (isInfoShowed)
            {
                HideInfoPanel();
            }

            // отправляем ивент на обработку задачи из очереди (если она есть)
            if (workFinished_event != null)
            {
                // Raised for every departing worker, not only for the last one.
                workFinished_event();
            }
        }

        public void SmoothHighlight(float deltaScale = 0.5f, float time = 0.5f)
        {
            // Ignored while an animation runs, so startScale is never taken from a partly scaled
            // object.
            if (highlightIsInProgress)
            {
                return;
            }
            StartCoroutine(coroutine_SmoothHighlight(deltaScale, time));
        }

        private bool highlightIsInProgress;
        IEnumerator coroutine_SmoothHighlight(float deltaScale, float time)
        {
            highlightIsInProgress = true;
            Vector3 startScale = transform.localScale;
            float deltaTime_oneTick = 0.01f;
            // Example: time 0.5 gives about 50 ticks of 0.01 s; ticks 1 to 24 add one step each
            // and the rest take one away, then the scale is set back to its starting value.
            int totalTicksCount = (int)(time / deltaTime_oneTick);
            Vector3 deltaScale_oneTick = new Vector3(deltaScale / totalTicksCount, deltaScale / totalTicksCount, deltaScale / totalTicksCount);

            int passedTicksCount = 0;
            while (passedTicksCount < totalTicksCount)
            {
                passedTicksCount++;
                if (passedTicksCount < totalTicksCount/2)
                {
                    transform.localScale += deltaScale_oneTick;
                }
                else
                {
                    transform.localScale -= deltaScale_oneTick;
                }
                yield return new WaitForSeconds(deltaTime_oneTick);
            }

            transform.localScale = startScale;
            highlightIsInProgress = false;
        }

        protected EffectBase effect;
        protected Vector3 effectPos = Vector3.zero;
        private void Create_StartWorkEffect()
        {
            // Castles skip effects entirely and keep any earlier effect reference; trees return
            // after the reference is cleared, so they get no loop and, later, no end effect.
            if (ObjectType == ObjectType.Obj_Castle)
	            return;

            effect = null;

            if (ObjectType == ObjectType.Obj_MagicTree || ObjectType == ObjectType.Obj_GardenTree || ObjectType == ObjectType.Obj_DeadTree || ObjectType == ObjectType.Obj_JackLantern)
	            return;

            // The obstacle range depends on the order of the ObjectType enum, from Obst_Stone01 to
            // Obst_Wood03.
            if (currentAction_passive == ActionType.Act_Obj_Build || currentAction_passive == ActionType.Act_Obj_Upgrade || (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Stone01 && ObjectType <= ObjectType.Obst_Wood03))
            {
                effectPos = transform.position;
                // The effect is placed 40 units lower on z than the object.
                effectPos.z -= 40;
                effect = EffectManager.I.CreateEffect(EffectType.kEffect_BuildingLoop, effectPos);
            }
        }

        private void Create_EndWorkEffect()
        {
	        // No loop was started for trees or for other actions, so there is nothing to stop or
	        // follow up.
	        if (effect == null)
		        return;

            if (ObjectType == ObjectType.Obj_Castle)
	            return;

            effect.Stop();
            effect = null;

            effectPos = transform.position;
            effectPos.z -= 40;

            // Building and obstacle removal end with the finish effect and an upgrade with the
            // level-up effect; any other action only stops the loop.
            if (currentAction_passive == ActionType.Act_Obj_Build || (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Stone01 && ObjectType <= ObjectType.Obst_Wood03))
            {
                EffectManager.I.CreateEffect(EffectType.kEffect_BuildingEnd, effectPos);
            }
            else if (currentAction_passive == ActionType.Act_Obj_Upgrade)
            {
                EffectManager.I.CreateEffect(EffectType.kEffect_BuildingLevelUp, effectPos);
            }
        }

		/// <summary>
		/// Arithmetic mean of the points' world positions.
		/// </summary>
		private Vector3 CenterOfPoints(List<WorkPoint> points)
        {
            Vector3 sum = Vector3.zero;
            float pointsNum = 0;
            foreach (var point in points)
            {
                sum += point.visualPoint.transform.position;
                pointsNum += 1;
            }
            return sum / pointsNum;
        }
        #endregion
        #endregion

    }
}
