using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The player's orders. A chosen action waits in actionsQueue until its object is free, the
	/// player has what it costs and enough free workers of the needed kinds can reach it; then the
	/// nearest houses send their workers and the action leaves the queue. The cost is paid when
	/// the first worker arrives. The object stays busy (currentAction_passive) until every worker
	/// sent to it has finished.
	/// </summary>
	public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
	{
		/// <summary>
		/// One order: what to do and to which object.
		/// </summary>
		public class Action
		{
			public ActionType action;
			public BaseObject target;
		}

		/// <summary>
		/// Orders not started yet, oldest first.
		/// </summary>
		public List<Action> actionsQueue = new List<Action>();

		/// <summary>
		/// Started orders, with the workers sent and not finished yet.
		/// </summary>
		private Dictionary<BaseObject, List<Unit>> sentWorkers = new Dictionary<BaseObject, List<Unit>>();

		/// <summary>
		/// Started orders whose cost is not paid yet.
		/// </summary>
		private Dictionary<BaseObject, ResourcesAmount> unpaidCosts = new Dictionary<BaseObject, ResourcesAmount>();

		public void AddAction(ActionType action, BaseObject target)
		{
			actionsQueue.Add(new Action { action = action, target = target });
			StartActions();
		}

		/// <summary>
		/// Takes a waiting order back; started ones go on.
		/// </summary>
		public void RemoveAction(ActionType action, BaseObject target)
		{
			actionsQueue.RemoveAll(a => a.action == action && a.target == target);
		}

		public void WorkerArrived(Unit worker, ActionType action, BaseObject target)
		{
			ResourcesAmount cost;
			if (unpaidCosts.TryGetValue(target, out cost))
			{
				unpaidCosts.Remove(target);
				Player.I.DecreaseResources(cost, target as BaseMapObject);
			}
		}

		/// <summary>
		/// A gremlin whose demolition is done is destroyed.
		/// </summary>
		public void WorkerFinishedWork(Unit worker, ActionType action, BaseObject target)
		{
			List<Unit> workers;
			if (!sentWorkers.TryGetValue(target, out workers))
			{
				return;
			}
			workers.Remove(worker);
			if (workers.Count > 0)
			{
				return;
			}
			sentWorkers.Remove(target);
			unpaidCosts.Remove(target);
			if (target != null)
			{
				target.currentAction_passive = ActionType.Act_None;
				if (target is Gremlin && action == ActionType.Act_Obj_Demolish)
				{
					EnemyManager.I.DestroyEnemy(target as Gremlin, true);
				}
			}
		}

		private void Update()
		{
			// Workers come free and resources come in over time, so waiting orders are retried.
			if (actionsQueue.Count > 0)
			{
				StartActions();
			}
		}

		private void StartActions()
		{
			foreach (Action a in actionsQueue.ToList())
			{
				if (a.target == null)
				{
					actionsQueue.Remove(a);
				}
				else if (TryStart(a))
				{
					actionsQueue.Remove(a);
				}
			}
		}

		private bool TryStart(Action a)
		{
			BaseObject target = a.target;
			if (target.currentAction_passive != ActionType.Act_None || sentWorkers.ContainsKey(target))
			{
				return false;
			}
			ResourcesAmount cost = new ResourcesAmount(GameLogicManager.I.GetResourcesAmountForAction(a.action, target));
			ResourcesAmount workersNeeded = new ResourcesAmount(cost).ResetAllButWorkers();
			ResourcesAmount resourcesNeeded = new ResourcesAmount(cost).ResetWorkers();
			if (!Player.I.ResourcesHave.IsEnoughResources(resourcesNeeded))
			{
				return false;
			}

			// For every kind of worker, the houses that reach the target, nearest first.
			Dictionary<PathInfo, House> pathes = ObjectsManager.I.GetPathesToPerformAction(target, workersNeeded.WorkersTypes, false);
			List<KeyValuePair<PathInfo, House>> nearest = pathes.OrderBy(p => p.Key.length).ToList();
			foreach (ResourceType workerType in workersNeeded.WorkersTypes)
			{
				int free = nearest.Where(p => p.Value.workerType == workerType).Sum(p => p.Value.freeWorkersCount);
				if (free < workersNeeded[workerType])
				{
					return false;
				}
			}

			target.currentAction_passive = a.action;
			unpaidCosts[target] = resourcesNeeded;

			if (target is BaseMapObject)
			{
				(target as BaseMapObject).neededWorkers = workersNeeded.WorkersTypes.Sum(t => workersNeeded[t]);
			}
			List<Unit> workers = new List<Unit>();
			foreach (ResourceType workerType in workersNeeded.WorkersTypes)
			{
				int toSend = workersNeeded[workerType];
				foreach (KeyValuePair<PathInfo, House> p in nearest.Where(p => p.Value.workerType == workerType))
				{
					while (toSend > 0 && p.Value.haveFreeWorkers)
					{
						workers.Add(p.Value.SendWorker(target, a.action));
						toSend--;
					}
				}
			}
			if (workers.Count == 0)
			{
				// An order with no workers is done at once.
				target.currentAction_passive = ActionType.Act_None;
				WorkerArrived(null, a.action, target);
				if (target is BaseMapObject)
				{
					ObjectsManager.I.HandleWorkFinished(target as BaseMapObject, a.action);
				}
				return true;
			}
			sentWorkers[target] = workers;
			return true;
		}
	}
}
