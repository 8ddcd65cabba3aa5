/*
 * Handles the player's taps on map objects: assigning SelectedObject raises
 * event_selectedObjectChanged, and this component, subscribed while enabled, turns that into a
 * queued action. OnSelectedObjectChanged picks the action with GetAvailableAction and removes the
 * action if it is already queued for that object. Otherwise it checks the full cost from
 * GetResourcesAmountForAction, a worker path via PathExists and, for seed-stage plants, a
 * reachable intact water column, then queues the action with a walk sound. GetReward and
 * CheckIfActionCanBeDone answer the same questions for other callers. The relay methods raise the
 * creation, destruction and level-start events. OnLevelStart and HandleTasksCompleted clear the
 * selection without raising the event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
	{
		/// <summary>
		/// Backing store for SelectedObject; writing it directly, as OnLevelStart and
		/// HandleTasksCompleted do, changes the selection without notifying anyone.
		/// </summary>
		private BaseObject selectedObject;

		public ObjectsManager objectsManager;

		public bool lockd;

		/// <summary>
		/// Becomes true two seconds after waitObjectManagerCur is run as a coroutine.
		/// </summary>
		public bool waitObjectManager;

		public bool gameStart;

		/// <summary>
		/// The private setter raises event_selectedObjectChanged on every assignment, including
		/// null and re-selecting the same object; the handler below treats a repeat selection as a
		/// toggle.
		/// </summary>
		public BaseObject SelectedObject
		{
			get
			{
				return selectedObject;
			}
			private set
			{
				selectedObject = value;
				// With no subscribers the event is null, so invoking it unchecked would throw;
				// this happens while the component is disabled and its own handler is detached.
				if (this.event_selectedObjectChanged != null)
				{
					this.event_selectedObjectChanged(value);
				}
			}
		}

		public event System.Action<BaseObject> event_selectedObjectChanged;

		public event System.Action<BaseObject> event_afterObjectCreated;

		public event System.Action<BaseObject> event_beforeObjectDestroyed;

		/// <summary>
		/// Raised with Player's current level by OnLevelStart and with the caller's number by
		/// LevelStarted.
		/// </summary>
		public event System.Action<int> event_levelStarted;

		/// <summary>
		/// Tying the subscription to OnEnable/OnDisable means a disabled manager still stores
		/// selections but queues nothing for them.
		/// </summary>
		private void OnEnable()
		{
			this.event_selectedObjectChanged += this.OnSelectedObjectChanged;
		}

		private void OnDisable()
		{
			this.event_selectedObjectChanged -= this.OnSelectedObjectChanged;
		}

		private void Start()
		{
			// Subscribed once in Start rather than in OnEnable, so disabling the component does
			// not detach these handlers.
			Player.I.event_resourcesAmountChanged += this.OnPlayerResourcesAmountChanged;
			TaskManager.I.event_tasksCompleted += this.HandleTasksCompleted;
			AudioManager.I.PlayPackMusic();
		}

		/// <summary>
		/// Clears the selection without raising the event, so any path highlight from the previous
		/// selection is not reset here.
		/// </summary>
		public void OnLevelStart()
		{
			this.selectedObject = null;
			if (this.event_levelStarted != null)
			{
				this.event_levelStarted(Player.I.CurrentLevel);
			}
			Debug.Log("COMPLEXITY " + PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity);
			// A complexity of 0 on the selected profile entry switches the tutorial on; this
			// method never switches it off.
			if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == 0 && !Player.I.TutorialEnabled)
			{
				Player.I.TutorialEnabled = true;
			}
		}

		private void HandleTasksCompleted()
		{
			// Drops the selection silently, so the next tap on the same object goes through the
			// handler again.
			this.selectedObject = null;
		}

		public override void OnDestroy()
		{
			Player.I.event_resourcesAmountChanged -= this.OnPlayerResourcesAmountChanged;
			this.event_selectedObjectChanged -= this.OnSelectedObjectChanged;
			base.OnDestroy();
		}

		private void OnPlayerResourcesAmountChanged(ResourcesAmount obj)
		{
		}

		/// <summary>
		/// Central click handler: a second tap on an object whose action is queued removes it;
		/// otherwise every gate below must pass before the action is queued.
		/// </summary>
		private void OnSelectedObjectChanged(BaseObject obj)
		{
			// A null object or one whose uiItem is disabled only clears the path highlight.
			if (!(obj != null) || !obj.uiItem.enabled)
			{
				PathesUtility.I.HighlightPathesForObject(null);
				return;
			}
			// Passing true ignores any action already running on the object, so the action found
			// here can be matched against the queue even for a busy object.
			ActionType availableAction = GetAvailableAction(obj, true);
			// Production buildings that cannot be upgraded get speed-up instead; e.g. one at max
			// level yields Act_None from GetAvailableAction, which becomes
			// Act_Obj_SpeedUpProduction.
			if (obj.IsProductionBuilding && availableAction != ActionType.Act_Obj_Upgrade)
			{
				availableAction = ActionType.Act_Obj_SpeedUpProduction;
			}
			// Toggle: an identical action/target pair already in the queue is removed rather than
			// added again.
			if (ActionsQueueManager.I.actionsQueue.Any((ActionsQueueManager.Action a) => a.action == availableAction && a.target == obj))
			{
				ActionsQueueManager.I.RemoveAction(availableAction, obj);
			}
			else
			{
				if (availableAction != ActionType.Act_Obj_SpeedUpProduction)
				{
					// Recomputed with false so an object with a passive action in progress returns
					// Act_None and is left alone; speed-up is kept because GetAvailableAction
					// never produces it.
					availableAction = GetAvailableAction(obj, false);
				}
				if (availableAction == ActionType.Act_None)
				{
					return;
				}
				ResourcesAmount resourcesAmountForAction = GetResourcesAmountForAction(availableAction, obj);
				// Uses the full cost, not just workers, so a shortage of any resource stops the
				// action with a sound and a panel showing what is needed.
				if (!Player.I.ResourcesHave.IsEnoughResources(resourcesAmountForAction))
				{
					AudioManager.I.PlaySound(AudioClipId.sound_no_enough_resources);
					ActionPanelsManager.I.ShowPanel_NotEnoughResources(obj, resourcesAmountForAction);
					return;
				}
				// Only the worker part of the cost is used for the path check; on failure the
				// panel appears and the blocked paths are highlighted.
				if (!PathExists(availableAction, obj))
				{
					ActionPanelsManager.I.ShowPanel_NoWay(obj);
					PathesUtility.I.HighlightPathesForObject(obj);
					return;
				}
				// treeNum is set to 1 for every garden tree that reaches here, before any state
				// check. Trees not in sprout state fall through to the final else and are queued
				// directly.
				if (obj.IsGardenTree)
				{
					(obj as GardenTree).treeNum = 1;
					if ((obj as GardenTree).state == GardenTree.State.sprout)
					{
						// Destroyed columns are filtered out first; the test below is true when no
						// remaining column has a path for one fireman.
						List<WaterColumn> wells = ObjectsManager.I.waterColumnsList.Where((WaterColumn a) => !a.isDestroyed).ToList();
						Debug.Log("columns count:" + wells.Count);
						if (wells.Count == 0 || wells.FirstOrDefault((WaterColumn x) => ObjectsManager.I.PathExists(x, new ResourcesAmount
						{
							fireman = 1
						})) == null)
						{
							Debug.Log("No path for column");
							ActionPanelsManager.I.ShowPanel_NoWell(obj);
						}
						else
						{
							CallAudioClipAccordingToObject(obj);
							ActionsQueueManager.I.AddAction(availableAction, obj);
						}
						// Returns in both branches so a sprout is never queued a second time by
						// the chain below.
						return;
					}
				}
				// Jack lanterns need a reachable water column only in sprout state; other states
				// are queued directly.
				if (obj.IsJackLantern)
				{
					if ((obj as JackLantern).state == JackLantern.State.sprout)
					{
						List<WaterColumn> wells = ObjectsManager.I.waterColumnsList.Where((WaterColumn a) => !a.isDestroyed).ToList();
						if (wells.Count == 0 || wells.FirstOrDefault((WaterColumn x) => ObjectsManager.I.PathExists(x, new ResourcesAmount
						{
							fireman = 1
						})) == null)
						{
							ActionPanelsManager.I.ShowPanel_NoWell(obj);
						}
						else
						{
							CallAudioClipAccordingToObject(obj);
							ActionsQueueManager.I.AddAction(availableAction, obj);
						}
					}
					else
					{
						CallAudioClipAccordingToObject(obj);
						ActionsQueueManager.I.AddAction(availableAction, obj);
					}
				}
				else if (obj.IsChristmasTree)
				{
					// Unlike the other plants, the Christmas tree requires water at the bed stage,
					// not the sprout stage.
					if ((obj as ChristmasTree).state == ChristmasTree.State.bed)
					{
						List<WaterColumn> wells = ObjectsManager.I.waterColumnsList.Where((WaterColumn a) => !a.isDestroyed).ToList();
						if (wells.Count == 0 || wells.FirstOrDefault((WaterColumn x) => ObjectsManager.I.PathExists(x, new ResourcesAmount
						{
							fireman = 1
						})) == null)
						{
							ActionPanelsManager.I.ShowPanel_NoWell(obj);
						}
						else
						{
							CallAudioClipAccordingToObject(obj);
							ActionsQueueManager.I.AddAction(availableAction, obj);
						}
					}
					else
					{
						CallAudioClipAccordingToObject(obj);
						ActionsQueueManager.I.AddAction(availableAction, obj);
					}
				}
				else if (obj.IsChristmasBall)
				{
					// Christmas balls require water in sprout state, as garden trees and jack
					// lanterns do.
					if ((obj as ChristmasBall).state == ChristmasBall.State.sprout)
					{
						List<WaterColumn> wells = ObjectsManager.I.waterColumnsList.Where((WaterColumn a) => !a.isDestroyed).ToList();
						if (wells.Count == 0 || wells.FirstOrDefault((WaterColumn x) => ObjectsManager.I.PathExists(x, new ResourcesAmount
						{
							fireman = 1
						})) == null)
						{
							ActionPanelsManager.I.ShowPanel_NoWell(obj);
						}
						else
						{
							CallAudioClipAccordingToObject(obj);
							ActionsQueueManager.I.AddAction(availableAction, obj);
						}
					}
					else
					{
						CallAudioClipAccordingToObject(obj);
						ActionsQueueManager.I.AddAction(availableAction, obj);
					}
				}
				else
				{
					// All other objects, including garden trees past the sprout stage, are queued
					// without a water check.
					CallAudioClipAccordingToObject(obj);
					ActionsQueueManager.I.AddAction(availableAction, obj);
				}
			}
		}

		/// <summary>
		/// Plays a start-walk sound only when the action needs no ordinary worker: fireman takes
		/// priority over wizard, and worker actions are silent here.
		/// </summary>
		private void CallAudioClipAccordingToObject(BaseObject obj)
		{
			// The action is derived again with ignoreCurrentAction true instead of using the value
			// just queued, so its cost decides the sound.
			ResourcesAmount resourcesAmountForAction = GetResourcesAmountForAction(GetAvailableAction(obj, true), obj);
			if (resourcesAmountForAction.worker == 0)
			{
				if (resourcesAmountForAction.fireman != 0)
				{
					AudioManager.I.PlaySound(AudioClipId.sound_fireman_start_walk);
				}
				else if (resourcesAmountForAction.wizard != 0)
				{
					AudioManager.I.PlaySound(AudioClipId.sound_druid_start_walk);
				}
			}
		}

		public void SelectObject(BaseObject obj)
		{
			SelectedObject = obj;
		}

		public void ResetSelectedObject()
		{
			SelectedObject = null;
		}

		/// <summary>
		/// Relays object destruction to subscribers; BaseMapObject is accepted where a BaseObject
		/// is expected, so it derives from it.
		/// </summary>
		public void BeforeObjectDestroyed(BaseMapObject obj)
		{
			if (this.event_beforeObjectDestroyed != null)
			{
				this.event_beforeObjectDestroyed(obj);
			}
		}

		public void AfterObjectCreated(BaseMapObject obj)
		{
			if (this.event_afterObjectCreated != null)
			{
				this.event_afterObjectCreated(obj);
			}
		}

		/// <summary>
		/// Unlike OnLevelStart, this neither clears the selection nor touches the tutorial flag.
		/// </summary>
		public void LevelStarted(int levelNumber)
		{
			if (this.event_levelStarted != null)
			{
				this.event_levelStarted(levelNumber);
			}
		}

		/// <summary>
		/// Falls back to the current selection; with neither an argument nor a selection it logs an
		/// error and reports no path.
		/// </summary>
		public bool PathExists(ActionType action, BaseObject objToWork = null)
		{
			if (objToWork == null)
			{
				objToWork = selectedObject;
			}
			if (objToWork == null)
			{
				Debug.LogError("objToWork is undefined");
				return false;
			}
			ResourcesAmount workersAmountForAction = GetWorkersAmountForAction(objToWork, action);
			return ObjectsManager.I.PathExists(objToWork, workersAmountForAction);
		}

		/// <summary>
		/// Passes the action's cost through ResetAllButWorkers before returning it; PathExists uses
		/// this result as the set of units that must be able to walk to the object.
		/// </summary>
		public ResourcesAmount GetWorkersAmountForAction(BaseObject objToWork, ActionType action)
		{
			ResourcesAmount resourcesAmountForAction = GetResourcesAmountForAction(action, objToWork);
			resourcesAmountForAction.ResetAllButWorkers();
			return resourcesAmountForAction;
		}

		/// <summary>
		/// Checks run in order and the first match wins, so the Hall case must stay ahead of the
		/// generic Act_Res_Take rule. A null object logs an error and returns null.
		/// </summary>
		public ResourcesAmount GetResourcesAmountForAction(ActionType action, BaseObject obj = null)
		{
			if (obj == null)
			{
				Debug.LogError("Object is undefined");
				return null;
			}
			// The initializer runs after the copy constructor, so worker is exactly 1 whatever
			// res_from held.
			if (obj.IsHall && action == ActionType.Act_Res_Take)
			{
				return new ResourcesAmount((obj as Hall).res_from)
				{
					worker = 1
				};
			}
			if (obj.IsProductionBuilding && action == ActionType.Act_Obj_SpeedUpProduction)
			{
				return ObjectsDataManager.I.GetSpeedUpProductionCost();
			}
			if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
			{
				// A waterlily whose additionalInfo_1 is 1 uses the kraken removal cost instead of
				// its type's cost.
				if (obj.IsWaterlily && obj.additionalInfo_1 == 1)
				{
					return ObjectsDataManager.I.GetRemoveKrakenCost();
				}
				return ObjectsDataManager.I.GetObstRemoveCost(obj.ObjectType);
			}
			// The listed types are priced by their own ObjectType; any other object is cast to
			// BuildingArea and priced by the type it will become.
			if (action == ActionType.Act_Obj_Build)
			{
				if (obj.IsDeadTree)
				{
					return ObjectsDataManager.I.GetTreeRestoreCost();
				}
				if (obj.IsGardenTree)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsStoneheadge)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsMagicTree)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsWaterColumn)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsBeeHives)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsEagleNest)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsFishNet)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsWharf)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsPortal)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsAltar)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsStatue)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsLantern)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsCableway)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsCastle)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsJackLantern)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsChristmasTree)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsChristmasBall)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsTunnelCrash)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsSubway)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				if (obj.IsPlatformMove)
				{
					return ObjectsDataManager.I.GetBuildingCost(obj.ObjectType);
				}
				ObjectType objToBuild = (obj as BuildingArea).objToBuild;
				return ObjectsDataManager.I.GetBuildingCost(objToBuild);
			}
			// Only the three types below have an enable cost here; any other object falls through
			// to the later checks and usually ends with an empty amount.
			if (action == ActionType.Acr_Obj_Enable)
			{
				if (obj.IsJackLantern)
				{
					return ObjectsDataManager.I.GetEnableCost(obj.ObjectType);
				}
				if (obj.IsChristmasTree)
				{
					return ObjectsDataManager.I.GetEnableCost(obj.ObjectType);
				}
				if (obj.IsChestProduct)
				{
					return ObjectsDataManager.I.GetChestProductOpenCost();
				}
			}
			if (action == ActionType.Act_Obj_Upgrade)
			{
				if (obj.IsGardenTree)
				{
					return ObjectsDataManager.I.GetTreeGrowCost();
				}
				if (obj.IsJackLantern)
				{
					return ObjectsDataManager.I.GetJackLanternGrowCost();
				}
				if (obj.IsChristmasTree)
				{
					return ObjectsDataManager.I.GetChristmasTreeGrowCost();
				}
				if (obj.IsChristmasBall)
				{
					return ObjectsDataManager.I.GetChristmasBallGrowCost();
				}
				// Same quest-object group that GetAvailableAction offers an upgrade to; these are
				// priced per object rather than per type.
				if (GameConsts.IsAirballoonBasket(obj.ObjectType) || GameConsts.IsAirballoon(obj.ObjectType) || GameConsts.IsHeadSfinks(obj.ObjectType) || GameConsts.IsHoldingDevice(obj.ObjectType) || GameConsts.IsLapaSfinks(obj.ObjectType) || GameConsts.IsObservatory(obj.ObjectType) || GameConsts.IsRayGun(obj.ObjectType) || GameConsts.IsSfinks(obj.ObjectType) || GameConsts.IsShip(obj.ObjectType) || GameConsts.IsTower(obj.ObjectType) || GameConsts.IsRadiotower(obj.ObjectType) || GameConsts.IsTent(obj.ObjectType) || GameConsts.IsDirfinder(obj.ObjectType) || GameConsts.IsMeteoshield(obj.ObjectType) || GameConsts.IsPowerhouse(obj.ObjectType) || GameConsts.IsBoer(obj.ObjectType) || GameConsts.IsHarvester(obj.ObjectType) || GameConsts.IsSteamram(obj.ObjectType) || GameConsts.IsSpybaloon(obj.ObjectType) || GameConsts.IsSteamboat(obj.ObjectType) || GameConsts.IsSuperweapon(obj.ObjectType))
				{
					return ObjectsDataManager.I.GetQuestObjUpgradeCost(obj);
				}
				if (obj.IsTunnelCrash)
				{
					return ObjectsDataManager.I.GetTunnelCrashUpgradeCost(obj);
				}
				if (obj.IsSubway)
				{
					return ObjectsDataManager.I.GetSubwayUpgradeCost(obj);
				}
				if (obj.IsPlatformMove)
				{
					return ObjectsDataManager.I.GetPlatformMoveUpgradeCost(obj);
				}
				// The default upgrade price depends on the type and the building's current level,
				// read through a BaseBuilding cast.
				return ObjectsDataManager.I.GetUpgradeCost(obj.ObjectType, (obj as BaseBuilding).level);
			}
			if (obj.IsGremlin && action == ActionType.Act_Obj_Demolish)
			{
				return ObjectsDataManager.I.GetGremlinKillCost();
			}
			// Working a building costs exactly one worker and nothing else.
			if (action == ActionType.Act_Obj_Work)
			{
				return new ResourcesAmount
				{
					worker = 1
				};
			}
			// Any unmatched pair, including Act_None, costs an empty amount.
			return new ResourcesAmount();
		}

		/// <summary>
		/// Order matters as in the cost method: specific cases first, then gremlins and upgrades
		/// give an empty reward, and everything else comes from per-type data. Unlike the cost
		/// method, it has no null check.
		/// </summary>
		public ResourcesAmount GetReward(ActionType action, BaseObject obj)
		{
			if (obj.IsHall && action == ActionType.Act_Res_Take)
			{
				return new ResourcesAmount((obj as Hall).res_to);
			}
			if (obj.IsObstacle && action == ActionType.Act_Obst_Remove)
			{
				return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
			}
			if ((obj.IsProductionBuilding || obj.IsFarm) && action == ActionType.Act_Obj_Work)
			{
				return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
			}
			if (action == ActionType.Act_Obj_Build)
			{
				if (obj.IsHouse || obj.IsRailwHouse)
				{
					return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
				}
				if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
				{
					// A building place rewards what it will become, not the place itself.
					ObjectType objToBuild = (obj as BuildingArea).objToBuild;
					return ObjectsDataManager.I.GetReward(objToBuild, action);
				}
			}
			if (action == ActionType.Acr_Obj_Enable && obj.IsChestProduct)
			{
				// Opening a chest rewards a copy of its res_from amount.
				return new ResourcesAmount((obj as ChestProduct).res_from);
			}
			if (obj.IsGremlin)
			{
				return new ResourcesAmount();
			}
			if (action == ActionType.Act_Obj_Upgrade)
			{
				return new ResourcesAmount();
			}
			return ObjectsDataManager.I.GetReward(obj.ObjectType, action);
		}

		public ResourcesAmount GetSpecialReward(int idResource, int Count)
		{
			return ObjectsDataManager.I.GetSpecialReward(idResource, Count);
		}

		/// <summary>
		/// With ignoreCurrentAction false, an object that already has a passive action returns
		/// Act_None. Obstacles, resources and building places are checked before everything else.
		/// </summary>
		public ActionType GetAvailableAction(BaseObject obj, bool ignoreCurrentAction)
		{
			ActionType actionType = ActionType.Act_None;
			if (obj.currentAction_passive != ActionType.Act_None && !ignoreCurrentAction)
			{
				return actionType;
			}
			if (obj.IsObstacle)
			{
				return ActionType.Act_Obst_Remove;
			}
			if (obj.IsResource)
			{
				return ActionType.Act_Res_Take;
			}
			if (obj.IsBuildingPlace)
			{
				return ActionType.Act_Obj_Build;
			}
			if (obj.IsProductionBuilding || obj.IsHouse || obj.IsRailwHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse || obj.IsWorkshopHouse)
			{
				// Upgrade requires a level below maxLevel and a building of type ObjectType + 1 in
				// the level data. For example, level 1 of 3 with that type present yields Upgrade;
				// otherwise the method returns Act_None.
				if ((obj as BaseBuilding).level < (obj as BaseBuilding).maxLevel && LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					return ActionType.Act_Obj_Upgrade;
				}
			}
			else
			{
				if (obj.IsFarm)
				{
					// Farms: a destroyed farm offers Upgrade (the restore action), a finished one
					// offers Work, and one still producing offers nothing.
					if ((obj as Farm).isDestroyed)
					{
						return ActionType.Act_Obj_Upgrade;
					}
					if ((obj as Farm).productionCompleted)
					{
						return ActionType.Act_Obj_Work;
					}
					return actionType;
				}
				if (obj.IsLantern)
				{
					if ((obj as Lantern).isDestroyed)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsDeadTree)
				{
					if (!(obj as DeadTree).isRestored)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsGardenTree)
				{
					GardenTree gardenTree = obj as GardenTree;
					if (gardenTree.state == GardenTree.State.bed)
					{
						return ActionType.Act_Obj_Build;
					}
					if (gardenTree.state == GardenTree.State.sprout)
					{
						return ActionType.Act_Obj_Upgrade;
					}
				}
				else if (obj.IsStoneheadge)
				{
					if (!(obj as Stoneheadge).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsMagicTree)
				{
					if (!(obj as MagicTree).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsBeeHives)
				{
					if (!(obj as Beehives).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsEagleNest)
				{
					if (!(obj as EagleNest).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsFishNet)
				{
					if (!(obj as FishNet).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsWharf)
				{
					if (!(obj as Wharf).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsPortal)
				{
					if (!(obj as Portal).isActivated)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsAltar)
				{
					if (!(obj as Altar).isRestored)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsStatue)
				{
					if (!(obj as Statue).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsCableway)
				{
					if (!(obj as Cableway).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsWaterColumn)
				{
					if ((obj as WaterColumn).isDestroyed)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsHall)
				{
					return ActionType.Act_Res_Take;
				}
				// This starts a new if chain, so objects handled above without returning continue
				// through these type tests, match none, and reach Act_None.
				if (obj.IsGremlin)
				{
					return ActionType.Act_Obj_Demolish;
				}
				if (obj.IsCastle)
				{
					if (!(obj as Castle).isRestore)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsJackLantern)
				{
					JackLantern jackLantern = obj as JackLantern;
					if (jackLantern.state == JackLantern.State.bed)
					{
						return ActionType.Act_Obj_Build;
					}
					if (jackLantern.state == JackLantern.State.sprout)
					{
						return ActionType.Act_Obj_Upgrade;
					}
					// Jack lanterns and Christmas trees go bed → Build, sprout → Upgrade, tree →
					// Enable; Christmas balls have no Enable stage.
					if (jackLantern.state == JackLantern.State.tree)
					{
						return ActionType.Acr_Obj_Enable;
					}
				}
				else if (obj.IsChristmasTree)
				{
					ChristmasTree christmasTree = obj as ChristmasTree;
					if (christmasTree.state == ChristmasTree.State.bed)
					{
						return ActionType.Act_Obj_Build;
					}
					if (christmasTree.state == ChristmasTree.State.sprout)
					{
						return ActionType.Act_Obj_Upgrade;
					}
					if (christmasTree.state == ChristmasTree.State.tree)
					{
						return ActionType.Acr_Obj_Enable;
					}
				}
				else if (obj.IsChristmasBall)
				{
					ChristmasBall christmasBall = obj as ChristmasBall;
					if (christmasBall.state == ChristmasBall.State.bed)
					{
						return ActionType.Act_Obj_Build;
					}
					if (christmasBall.state == ChristmasBall.State.sprout)
					{
						return ActionType.Act_Obj_Upgrade;
					}
				}
				else if (obj.IsAirballoonBasket || obj.IsAirballoon || obj.IsHeadSfinks || obj.IsHoldingDevice || obj.IsLapaSfinks || obj.IsObservatory || obj.IsRayGun || obj.IsSfinks || obj.IsShip || obj.IsTower || obj.IsRadiotower || obj.IsTent || obj.IsDirfinder || obj.IsMeteoshield || obj.IsPowerhouse || obj.IsBoer || obj.IsHarvester || obj.IsSteamram || obj.IsSpybaloon || obj.IsSteamboat || obj.IsSuperweapon)
				{
					// Quest objects keep offering Upgrade until IsCompleted is set.
					if (!(obj as QuestObject).IsCompleted)
					{
						return ActionType.Act_Obj_Upgrade;
					}
				}
				else if (obj.IsChestProduct)
				{
					if ((obj as ChestProduct).state == ChestProduct.State.close)
					{
						return ActionType.Acr_Obj_Enable;
					}
				}
				else if (obj.IsTunnelCrash)
				{
					// Tunnel crash and subway go stage1 → Upgrade and stage2 → Build; any other
					// state offers nothing.
					if ((obj as TunnelCrash).CurrentState == TunnelCrash.State.stage1)
					{
						return ActionType.Act_Obj_Upgrade;
					}
					if ((obj as TunnelCrash).CurrentState == TunnelCrash.State.stage2)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				else if (obj.IsSubway)
				{
					if ((obj as Subway).CurrentState == Subway.State.stage1)
					{
						return ActionType.Act_Obj_Upgrade;
					}
					if ((obj as Subway).CurrentState == Subway.State.stage2)
					{
						return ActionType.Act_Obj_Build;
					}
				}
				return actionType;
			}
			return actionType;
		}

		/// <summary>
		/// Checks resources only, not paths. A garden tree in any state also needs a reachable
		/// intact water column, and failing that shows the no-well panel as a side effect.
		/// </summary>
		public bool CheckIfActionCanBeDone(ActionType action, BaseObject obj = null)
		{
			if (obj == null)
			{
				obj = selectedObject;
			}
			if (obj == null)
			{
				return false;
			}
			if (obj.IsGardenTree)
			{
				List<WaterColumn> wells = ObjectsManager.I.waterColumnsList.Where((WaterColumn a) => !a.isDestroyed).ToList();
				if (wells.Count == 0 || wells.FirstOrDefault((WaterColumn x) => ObjectsManager.I.PathExists(x, new ResourcesAmount
				{
					fireman = 1
				})) == null)
				{
					ActionPanelsManager.I.ShowPanel_NoWell(obj);
					return false;
				}
			}
			ResourcesAmount resourcesAmountForAction = GetResourcesAmountForAction(action, obj);
			return Player.I.ResourcesHave.IsEnoughResources(resourcesAmountForAction);
		}

		/// <summary>
		/// Sets waitObjectManager after a delay of 2 seconds.
		/// </summary>
		private IEnumerator waitObjectManagerCur()
		{
			yield return new WaitForSeconds(2f);
			waitObjectManager = true;
		}
	}
}
