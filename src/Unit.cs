/*
 * Runs a worker's job cycle: walk to a target, work for a timed span, build a reward, then walk
 * back to the house, where the reward is paid to the player. StartRunToWorkObject reserves a work
 * point and path. OnWorkObjectReached works out the action time and starts the AnimateWork
 * coroutine, which calls OnWorkComplete when done. OnWorkComplete fills currReward and either runs
 * home at once or schedules RunToHouse, which a new job cancels. Quest jobs take a parallel route
 * through QuestWorkComplete, RunToQuestObject and OnReturnedToQuestHouse. A stun holds running and
 * work loops for a while, and a game time scale of zero parks the animator on idle until time
 * resumes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace TimeManagerEngine
{
    public class Unit : BaseMoveableObject
    {
        #region Fields
        [Header("Unit Fields")]


        public GameObject effect_stun;
        public GameObject effect_speedBoost;
        public GameObject effect_slowDown;

        /// <summary>
        /// Raised at the end of OnReturnedToHouse, after the reward is paid.
        /// </summary>
        public event Action unitReturnedHome_event;
        /// <summary>
        /// Raised at the end of both work-completion paths.
        /// </summary>
        public event Action unitFinishedWork_event;


        public ResourceType unitType;
        [HideInInspector]
        public WorkPoint workPoint;

        /// <summary>
        /// Start and end of every trip home; its level also sets work time in some subclasses.
        /// </summary>
        public House objectHouse;
        public QuestObject objectQuest;
        /// <summary>
        /// Ends the open-ended work loop in AnimateWork, which runs when objectToWorkHaveAnimation
        /// is set; cleared on completion.
        /// </summary>
        public bool needToStopWork;
        public bool objectToWorkHaveAnimation;
        /// <summary>
        /// When set, completion runs home at once instead of idling first. It is cleared after each
        /// completion.
        /// </summary>
        public bool needToReturnHomeAfterWork;
        public ActionType currentAction;
        public bool isAtHome;
        public bool isStunned;

        protected List<GameObject> animationRelatedObjects = new List<GameObject>();

        public WorkPanel currWorkPanel;

        protected bool resourceInvisible = false;
        protected bool needReturnToHome = false;
        protected bool questObjectWorkComplete = false;
        /// <summary>
        /// False from the start of a run to work until the unit idles after work or reaches home;
        /// chest jobs leave it false while waiting.
        /// </summary>
        protected bool isFree = true;
        protected bool resourceQuestItemListUse = false; 

        public bool IsFree
        {
            get
            {
                return isFree;
            }
        }

        /// <summary>
        /// Cleared and rebuilt on each completion, then paid to the player when the unit reaches
        /// its house.
        /// </summary>
        public ResourcesAmount currReward = new ResourcesAmount();

        /// <summary>
        /// Animator state saved when game time stops; -1 means nothing is waiting to be restored.
        /// </summary>
        protected int prevAnimNameHash = -1;

        protected float prevAnimTime = 0;
        #endregion

        /// <summary>
        /// Hides the stun and slow-down effects, shows the speed trail only while the movement
        /// boost is active, and follows time-scale changes from then on.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            if (effect_stun)
                effect_stun.SetActive(false);
            if (effect_speedBoost)
            {
                effect_speedBoost.GetComponent<TrailRenderer>().time = 0.5f;
                effect_speedBoost.SetActive(BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].isWorking);
            }
            if (effect_slowDown)
                effect_slowDown.SetActive(false);


            AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
        }

        /// <summary>
        /// Takes the base path and swaps its last point for the free work point nearest the
        /// approach point. That point is reserved for this unit, and any point it held before is
        /// released first.
        /// </summary>
        protected override PathInfo GetPathToObject(BaseObject obj)
        {
            PathInfo path = base.GetPathToObject(obj);
            // Releasing the old point first lets the search hand the same point back if it is
            // still nearest.
            if (workPoint != null && workPoint.CurrentWorker == this)
                workPoint.CurrentWorker = null;

            // The point before the last is the approach point, so the base path needs at least two
            // points.
            workPoint = obj.GetClosestFreeWorkPoint(path[path.Count - 2].PointPosition);

            path.RemoveAt(path.Count - 1);
            AddWorkPointToPath(path, workPoint);

            workPoint.CurrentWorker = this;

            return path;
        }

        /// <summary>
        /// Adds the work point's visual position as a path point with ID -1.
        /// </summary>
        protected void AddWorkPointToPath(PathInfo aPath, WorkPoint aWorkPoint)
        {
            PathPoint p = new PathPoint();
            p.PointID = -1;
            Vector3 workPointCoord = aWorkPoint.visualPoint.position;
            // Uses the z of the first path point, so the end point shares the path's depth.
            workPointCoord.z = aPath[0].PointPosition.z;
            p.PointPosition = workPointCoord;
            aPath.Add(p);
        }

        /// <summary>
        /// Cancels a pending scheduled return home and hides animation props. The target must be
        /// set before the path, because the path reserves a work point on that target.
        /// </summary>
        public virtual void StartRunToWorkObject(BaseObject objToWork)
        {
            Schedule.RemoveAction(RunToHouse);
            animationRelatedObjects.Do(a => a.SetActive(false));
            this.target = objToWork;
            this.curPath = GetPathToObject(this.target);
            RunToWorkObject(() => OnWorkObjectReached());
        }

        protected virtual void OnWorkComplete()
        {
            // The map object is told first, then the queue manager, before any reward is worked
            // out.
            if (target is BaseMapObject)
                (target as BaseMapObject).WorkFinished(this, this.currentAction);
            currReward.Clear();
            ActionsQueueManager.I.WorkerFinishedWork(this, currentAction, target);

            // An obstacle from an altar gives one unit of its matching resource, and an obstacle
            // from any other creator gives that creator's product reward. Other targets earn the
            // action reward, except build actions, which earn nothing here.
            if (target is Obstacle && (target as Obstacle).creator != ObjectType.Obj_None)
            {

                if ((target as Obstacle).creator == ObjectType.Obj_Altar)
                {
                    if (target.ObjectType == ObjectType.Res_Food)
                        currReward[ResourceType.Res_Food] += 1;
                    else if (target.ObjectType == ObjectType.Res_Wood)
                        currReward[ResourceType.Res_Wood] += 1;
                    else if (target.ObjectType == ObjectType.Res_Gem)
                        currReward[ResourceType.Res_Gem] += 1;
                    else if (target.ObjectType == ObjectType.Res_Stone)
                        currReward[ResourceType.Res_Stone] += 1;

                }
                else
                {
                    currReward.AddResources(ObjectsDataManager.I.GetReward((target as Obstacle).creator, ActionType.Act_Res_Product));
                }

            }
            else if (currentAction != ActionType.Act_Obj_Build)
            {
                currReward.AddResources(GameLogicManager.I.GetReward(currentAction, target));
            }

            // A powerhouse quest object at stage 3 adds one electro on top.
            if (target is QuestObject)
            {
                if (target.ObjectType == ObjectType.Obj_powerhouse && target.GetComponent<QuestObject>().state == QuestObject.State.stage3)
                    currReward.AddResources(GameLogicManager.I.GetSpecialReward((int)ResourceType.Res_Electro, 1));
            }

            if (target.ObjectType == ObjectType.Obst_Metalcoil || target.ObjectType == ObjectType.Obst_Barrel || target.ObjectType == ObjectType.Obst_Scrapmetal ||
                 target.ObjectType == ObjectType.Obst_Coil || target.ObjectType == ObjectType.Obst_Cart)
            {
                questObjectWorkComplete = true;
            }

            // Only stone, food, wood and gem are multiplied, so any electro stays as added. For
            // example, a multiplier of 3 turns 2 wood into 6.
            if (target.RewardMultiplier > 1)
            {
                currReward.stone *= target.RewardMultiplier;
                currReward.food *= target.RewardMultiplier;
                currReward.wood *= target.RewardMultiplier;
                currReward.gem *= target.RewardMultiplier;
            }

            // Releases the building locked when a Humorist arrived.
            if (GetComponent<Humorist>() != null && target is ProductionBuilding)
            {
                target.GetComponent<ProductionBuilding>().locked = false;
                target.GetComponent<ProductionBuilding>().m_CurrentHumorist = null;
            }

            // Model shown again and work flags reset before choosing where to go next.
            SetVisibleCharacterModel(true);
            this.currentAction = ActionType.Act_None;
            objectToWorkHaveAnimation = false;
            needToStopWork = false;
            // For a chest product, the unit stays not free and RunToHouse is scheduled with a
            // delay of 1. Otherwise it runs home now if flagged, or idles as free with RunToHouse
            // scheduled after 2, which a new job can cancel.
            if (!target.IsChestProduct)
            {
                if (needToReturnHomeAfterWork)
                {
                    RunToHouse();
                }
                else
                {
                    isFree = true;
                    PlayAnimation(ActionType.Act_None, "idle");
                    curRunCoroutine = null;
                    Schedule.Action(RunToHouse, 2, true);
                }
            }
            else
            {
                PlayAnimation(ActionType.Act_None, "idle");
                curRunCoroutine = null;
                Schedule.Action(RunToHouse, 1, true);

            }

            // Reset so the next job starts without a forced return.
            needToReturnHomeAfterWork = false;
            if (unitFinishedWork_event != null)
                this.unitFinishedWork_event();
        }

        /// <summary>
        /// Same reward steps as OnWorkComplete, without the powerhouse bonus, the work flag for
        /// quest obstacles or the Humorist unlock. For a chest product it runs straight to the
        /// given quest object instead of scheduling a return.
        /// </summary>
        public void QuestWorkComplete(QuestObject qo)
        {
            this.objectQuest = qo;

            if (target is BaseMapObject)
                (target as BaseMapObject).WorkFinished(this, this.currentAction);
            currReward.Clear();
            ActionsQueueManager.I.WorkerFinishedWork(this, currentAction, target);

            if (target is Obstacle && (target as Obstacle).creator != ObjectType.Obj_None)
            {

                if ((target as Obstacle).creator == ObjectType.Obj_Altar)
                {
                    if (target.ObjectType == ObjectType.Res_Food)
                        currReward[ResourceType.Res_Food] += 1;
                    else if (target.ObjectType == ObjectType.Res_Wood)
                        currReward[ResourceType.Res_Wood] += 1;
                    else if (target.ObjectType == ObjectType.Res_Gem)
                        currReward[ResourceType.Res_Gem] += 1;
                    else if (target.ObjectType == ObjectType.Res_Stone)
                        currReward[ResourceType.Res_Stone] += 1;

                }
                else
                {
                    currReward.AddResources(ObjectsDataManager.I.GetReward((target as Obstacle).creator, ActionType.Act_Res_Product));
                }

            }
            else if (currentAction != ActionType.Act_Obj_Build)
            {
                currReward.AddResources(GameLogicManager.I.GetReward(currentAction, target));
            }

            if (target.RewardMultiplier > 1)
            {
                currReward.stone *= target.RewardMultiplier;
                currReward.food *= target.RewardMultiplier;
                currReward.wood *= target.RewardMultiplier;
                currReward.gem *= target.RewardMultiplier;
            }

            SetVisibleCharacterModel(true);
            this.currentAction = ActionType.Act_None;
            objectToWorkHaveAnimation = false;
            needToStopWork = false;

            if (!target.IsChestProduct)
            {
                if (needToReturnHomeAfterWork)
                {
                    RunToHouse();
                }
                else
                {
                    isFree = true;
                    PlayAnimation(ActionType.Act_None, "idle");
                    curRunCoroutine = null;
                    Schedule.Action(RunToHouse, 2, true);
                }
            }
            else
            {
                PlayAnimation(ActionType.Act_None, "idle");
                curRunCoroutine = null;

                RunToQuestObject(qo);

            }

            needToReturnHomeAfterWork = false;
            if (unitFinishedWork_event != null)
                this.unitFinishedWork_event();
        }

        protected virtual void RunToWorkObject(Action callback)
        {
            // Marked busy before moving, so the unit is not offered other work during the run.
            isFree = false;
            StartRunToObject(callback, curPath, target);
        }

        protected virtual void RunToHouse()
        {
            // Skipped while stunned. DoStun's timer calls this again afterwards if the unit is
            // idle or waiting at a chest.
            if (isStunned)
                return;

            curPath = GetPathToObject(objectHouse);
            StartRunToObject(OnReturnedToHouse, this.curPath, this.objectHouse);
        }

        protected virtual void RunToQuestHouse()
        {
            if (isStunned)
                return;

            curPath = GetPathToObject(objectQuest);
            // Runs only on an obstacle-free path of more than two points; otherwise the unit stays
            // put, though the work point is still reserved.
            if (!curPath.ContainsObstacle && curPath.Count > 2)
                StartRunToObject(OnReturnedToQuestHouse, this.curPath, this.objectQuest);

        }

        /// <summary>
        /// Same check as RunToQuestHouse, but it reports whether the run started and does not look
        /// at the stun flag.
        /// </summary>
        protected virtual bool TryRunToQuestHouse()
        {

            curPath = GetPathToObject(objectQuest);
            if (!curPath.ContainsObstacle && curPath.Count > 2)
            {
                StartRunToObject(OnReturnedToQuestHouse, this.curPath, this.objectQuest);
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Hands in the found quest resource if it is not already open, then every item of the
        /// worker's list, last first: the worker goes home after this trip, which stops Delivery
        /// before its next try. Needs a Worker component and at least 8 children.
        /// </summary>
        protected virtual void OnReturnedToQuestHouse()
        {
            transform.gameObject.transform.GetChild(7).transform.gameObject.SetActive(false);
            if (!objectQuest.GetComponent<QuestObject>().componentsOpenList.Contains(GetComponent<Worker>().FindQuestResource()))
            {
                objectQuest.GetComponent<QuestObject>().AddComponent(GetComponent<Worker>().FindQuestResource());
                objectQuest.GetComponent<QuestObject>().componentsOpenList.Add(GetComponent<Worker>().FindQuestResource());
                if(GetComponent<Worker>().questResourceList.Contains(GetComponent<Worker>().FindQuestResource()))
                    GetComponent<Worker>().questResourceList.Remove(GetComponent<Worker>().FindQuestResource());



            }
            // Takes items from the end so each removal is by last index and the list shrinks to
            // empty.
            while (GetComponent<Worker>().questResourceList.Count > 0)
            {
                string resourceName = GetComponent<Worker>().questResourceList[GetComponent<Worker>().questResourceList.Count - 1];
                objectQuest.GetComponent<QuestObject>().AddComponent(resourceName);
                objectQuest.GetComponent<QuestObject>().componentsOpenList.Add(resourceName);
                GetComponent<Worker>().questResourceList.RemoveAt(GetComponent<Worker>().questResourceList.Count - 1);
                resourceQuestItemListUse = true;
            }

            transform.gameObject.transform.GetChild(7).transform.gameObject.SetActive(false);

            // Flags are set before heading home; the trip home pays currReward.
            resourceInvisible = true;
            needReturnToHome = true;
            RunToHouse();
        }

        /// <summary>
        /// Marks the unit busy and passes OnReturnedToHouse as the callback, with the house as an
        /// extra argument. It returns true whether or not a path was found.
        /// </summary>
        protected bool RunToQuestObject(QuestObject questObject)
        {
            this.isFree = false;
            curPath = GetPathToObject(questObject);
            if (curPath != null)
                StartRunToQuestObject(OnReturnedToHouse, curPath, questObject, objectHouse);

            return true;


        }

        /// <summary>
        /// Deactivates the unit and moves its path anchor to the house, so the next path starts
        /// there. The house then records the return, the reward is paid at the unit's position, and
        /// listeners are told.
        /// </summary>
        protected virtual void OnReturnedToHouse()
        {
            this.isFree = true;
            gameObject.SetActive(false);

            objectPathPoint = objectHouse.ObjectPathPoint;
            objectHouse.HandleWorkerReturnedHome(this);
            if (currReward != null)
            {
                Player.I.AddResources(currReward, transform.position);
            }
            if (unitReturnedHome_event != null)
                this.unitReturnedHome_event();
        }

        protected virtual void OnWorkObjectReached()
        {
            // The map object and queue manager learn of the arrival before timing starts, so
            // AnimateWork can wait for all workers.
            if (target is BaseMapObject)
                (target as BaseMapObject).WorkerArrived(this);
            ActionsQueueManager.I.WorkerArrived(this, currentAction, target);

            if (objectToWorkHaveAnimation)
                SetVisibleCharacterModel(false);

            ObjectType tp = target.ObjectType;
            // A building site being built is timed as the building it will become.
            if (tp == ObjectType.Obj_BuildingPlace && currentAction == ActionType.Act_Obj_Build)
                tp = (target as BuildingArea).objToBuild;

            float duration = ObjectsDataManager.I.GetActionTime(tp, currentAction, target);
            // A zero from the data table falls back to the action's constant. Removing an obstacle
            // that is a resource uses the take time instead.
            if (Mathf.Approximately(duration, 0))
            {
                duration = GameConsts.GetActionTime(currentAction);
                if (currentAction == ActionType.Act_Obst_Remove && target.IsResource)
                    duration = GameConsts.GetActionTime(ActionType.Act_Res_Take);
            }

            // A Humorist locks a production building while it works; OnWorkComplete unlocks it.
            if (target != null && ((target).GetComponent<ProductionBuilding>() != null) && this.GetComponent<Humorist>() != null)
            {
                target.GetComponent<ProductionBuilding>().locked = true;
                target.GetComponent<ProductionBuilding>().m_CurrentHumorist = this.GetComponent<Humorist>();
            }


            StartCoroutine(AnimateWork(duration, OnWorkComplete));
        }

        protected override void ResetAnimationRelatedObjects()
        {
            animationRelatedObjects.Do(a => a.SetActive(false));
        }

        /// <summary>
        /// Waits until every worker has reached a map object and any stun has ended, then plays the
        /// action. With objectToWorkHaveAnimation set it runs until needToStopWork, and duration
        /// only scales the panel fill; otherwise it runs until the elapsed time reaches duration.
        /// </summary>
        protected virtual IEnumerator AnimateWork(float duration, Action callback)
        {

            PlayAnimation(ActionType.Act_None, "idle");
            if (target is BaseMapObject)
            {
                while (!(target as BaseMapObject).IsAllWorkersArrived)
                    yield return new WaitForFixedUpdate();
            }
            while (isStunned)
                yield return new WaitForEndOfFrame();
            PlayAnimation(currentAction);
            CallSoundAccordingToAction(currentAction);

            if (objectToWorkHaveAnimation)
            {
                float curDuration = 0;
                while (!needToStopWork)
                {
                    while (isStunned)
                        yield return new WaitForEndOfFrame();

                    // Elapsed time is game delta times WorkSpeedCoeff, paused while stunned. With
                    // duration 10 and a coefficient of 2, work ends after 5 of game time.
                    curDuration += AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;
                    if (currWorkPanel != null)
                        currWorkPanel.UpdateFill(duration, curDuration);
                    yield return new WaitForFixedUpdate();
                }
            }
            else
            {
                float curDuration = 0;
                while (curDuration < duration)
                {
                    while (isStunned)
                        yield return new WaitForEndOfFrame();
                    curDuration += AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;
                    if (currWorkPanel != null)
                        currWorkPanel.UpdateFill(duration, curDuration);

                    yield return new WaitForEndOfFrame();
                }
            }

            if (callback != null)
                callback();
        }

        /// <summary>
        /// Empty hook; subclasses add the action sound.
        /// </summary>
        protected virtual void CallSoundAccordingToAction(ActionType actType)
        { }

        #region Events Reactivation
        /// <summary>
        /// At scale zero it saves the layer 0 state and normalized time and shows idle. At any
        /// other scale it restores the saved state once, then clears it.
        /// </summary>
        protected virtual void HandleGameTimeScaleChanged(float val)
        {
            if (animator == null)
                return;

            if (Mathf.Approximately(val, 0))
            {
                prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
                prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;


                animator.Play("idle");

            }
            else
            {
                // Going from scale 1 to 2 finds -1 here, so the animation is left alone.
                if (prevAnimNameHash != -1)
                {
                    animator.Play(prevAnimNameHash, 0, prevAnimTime);
                    prevAnimNameHash = -1;
                    prevAnimTime = 0;

                }
            }
        }
        #endregion

        #region Stun
        /// <summary>
        /// Animator state saved by StopBeforeStun and replayed when the stun timer ends.
        /// </summary>
        int animationBeforeStun;
        /// <summary>
        /// Pauses running, sets the flag that holds AnimateWork, cancels a pending return home, and
        /// saves the current state before showing idle. Call it before DoStun.
        /// </summary>
        public virtual void StopBeforeStun()
        {
            this.isRunPaused = true;
            this.isStunned = true;
            Schedule.RemoveAction(RunToHouse);
            animationBeforeStun = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
            animator.Play("idle");
        }
        /// <summary>
        /// Workers play Stun and wizards play idle; any other type keeps the idle set by
        /// StopBeforeStun. Uses the state saved there when the timer ends.
        /// </summary>
        public virtual void DoStun()
        {
            if (unitType == ResourceType.Res_Worker)
                animator.Play("Stun");
            else if (unitType == ResourceType.Res_Wizard)
                animator.Play("idle");


            effect_stun.SetActive(true);
            // The stun lasts 5 seconds. Afterwards an idle unit with no run in progress heads
            // home, since a return cancelled by the stun would never run; so does one waiting,
            // not free, at the chest it opened.
            Schedule.Action(() =>
            {
                this.isStunned = false;

                effect_stun.SetActive(false);
                this.isRunPaused = false;
                animator.Play(animationBeforeStun);

                if ((isFree || target.IsChestProduct) && curRunCoroutine == null)
                    RunToHouse();
            },
            5,
            true);

        }
        #endregion
    }
}
