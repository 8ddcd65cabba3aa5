/*
 * A building that keeps a pool of worker units and sends them out to jobs. The pool holds as many
 * units as the building's level. Init credits the player with level units of the matching worker
 * resource, and DeInit takes the same amount back through the same branches. InitWorkers takes
 * over any units from a given house and spawns hidden units for the slots still empty. It stamps
 * each unit with the workerType that Init chose, so it relies on Init having run first. SendWorker
 * dispatches a free unit and HandleWorkerReturnedHome marks one home again. Both refresh the house
 * sprite and the row of at-home icons.
 */
namespace TimeManagerEngine
{
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;

	#region Файл «House»
	[Serializable]
	public class House : BaseBuilding
	{
		#region Методы доступа
		public bool haveFreeWorkers
		{
			get
			{
				return freeWorkersCount > 0;
			}
		}
		/// <summary>
		/// Capacity comes from level, not from the list size. For example, level 3 with one busy
		/// unit gives 3 - 1 = 2.
		/// </summary>
		public int freeWorkersCount
		{
			get
			{
				return this.level - this.workers.Count(a => !a.IsFree);
			}
		}
		/// <summary>
		/// Returns the level rather than workers.Count, so it is the planned pool size.
		/// </summary>
		public int workersCount
		{
			get
			{
				return this.level;
			}
		}
		public int workersAtHomeCount
		{
			get
			{
				return this.workers.Count(a => a.isAtHome);
			}
		}
		#endregion
		#region Поля
		#region Поля «UnityEngine»
		[HeaderAttribute("House Fields")]
		#endregion
       
		#region Поля «.NET»
		public List<Unit> workers = new List<Unit>();
		#endregion
		/// <summary>
		/// Optional; every use checks it for null.
		/// </summary>
		public BuildingAnimation anim_workerAtHome;
		public ResourceType workerType;
		//workers icon
		public tk2dBaseSprite[] iconUnit;
		#endregion
		#region Методы
		#region Методы «UnityEngine»
		#endregion
		#region Методы «.NET»
		public override void Init(TimeManagerEngine.ObjectType objType)
		{
			base.Init(objType);
			
			// Sets the house sprite for the current free count before the optional animation
			// starts.
			CheckAnimWorkerAtHome();
			if (anim_workerAtHome != null)
			{
				anim_workerAtHome.Play();
			}
			
			// Only the branch that matches the house kind fills a field, so exactly one resource
			// rises by level. A kind matching no branch adds an empty amount and leaves workerType
			// unchanged. Workshop houses are counted as humorists here, in InitWorkers and in
			// DeInit.
			ResourcesAmount playerBonusWorker_resources = new ResourcesAmount();
			if (IsHouse)
			{
				playerBonusWorker_resources.worker = this.level;
				this.workerType = ResourceType.Res_Worker;
			}
			else if (IsFiremanHouse)
			{
				playerBonusWorker_resources.fireman = this.level;
				this.workerType = ResourceType.Res_Fireman;
			}
			else if (IsWizardHouse)
			{
				playerBonusWorker_resources.wizard = this.level;
				this.workerType = ResourceType.Res_Wizard;
			}
			else if (IsHumoristHouse)
			{
				playerBonusWorker_resources.humorist = this.level;
				this.workerType = ResourceType.Res_Humorist;
			}
			else if (IsWorkshopHouse)
			{
				playerBonusWorker_resources.humorist = this.level;
				this.workerType = ResourceType.Res_Humorist;
			}
			else if(IsRailwHouse)
			{
				playerBonusWorker_resources.worker = this.level;
				this.workerType = ResourceType.Res_Worker;
			}
			
			Player.I.AddResources(playerBonusWorker_resources, null);
		}
		
		public void InitWorkers(House fromHouse = null)
		{
			// A new list is built, so the units of fromHouse are referenced but its list is not
			// shared.
			workers = new List<Unit>();

			if (fromHouse != null)
			{
				workers.AddRange(fromHouse.workers);
			}

			// Units taken from fromHouse are rebound to this house and its worker type.
			for (int i = 0; i < workers.Count; i++)
			{
				workers[i].objectHouse = this;
				workers[i].unitType = workerType;
			}

			// Starts at the count already taken, so only the missing slots are spawned. For
			// example, level 3 with 2 inherited units spawns 1. If more units are inherited than
			// the level allows, none are spawned and all are kept.
			for (int i = workers.Count; i < this.level; i++)
			{
				GameObject prefabWorker = ObjectsManager.I.prefab_worker;
				
				if (IsWizardHouse)
				{
					prefabWorker = ObjectsManager.I.prefab_wizard;
				}
				else if (IsFiremanHouse)
				{
					prefabWorker = ObjectsManager.I.prefab_fireman;
				}
				else if (IsHumoristHouse)
				{
					prefabWorker = ObjectsManager.I.prefab_humorist;
				}
				else if (IsWorkshopHouse)
				{
					prefabWorker = ObjectsManager.I.prefab_humorist;
				}
				else if(IsRailwHouse)
				{
					prefabWorker = ObjectsManager.I.prefab_worker;
				}

				GameObject go = Instantiate(prefabWorker);
				// New units appear at the house's path point, shifted onto the workers layer.
				go.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
				
				Unit worker = go.GetComponent<Unit>();
				worker.objectHouse = this;
				worker.unitType = workerType;
				
				workers.Add(worker);
				
				// Spawned units stay hidden and count as at home until SendWorker activates them.
				worker.gameObject.SetActive(false);
				worker.isAtHome = true;
				
				worker.ObjectPathPoint = ObjectPathPoint;
			}
		}

		public override bool DeInit(bool destroy = false, float destroyDelay = 0)
		{
			ResourcesAmount playerBonusWorker_resources = new ResourcesAmount();
			if (IsHouse)
			{
				playerBonusWorker_resources.worker = this.level;
			}
			else if (IsFiremanHouse)
			{
				playerBonusWorker_resources.fireman = this.level;
			}
			else if (IsWizardHouse)
			{
				playerBonusWorker_resources.wizard = this.level;
			}
			else if (IsHumoristHouse)
			{
				playerBonusWorker_resources.humorist = this.level;
			}
			else if (IsWorkshopHouse)
			{
				playerBonusWorker_resources.humorist = this.level;
			}
			else if(IsRailwHouse)
			{
				playerBonusWorker_resources.worker = this.level;
			}
			// Removes the same amount that Init added, before the base teardown.
			Player.I.DecreaseResources(playerBonusWorker_resources, null);
			return base.DeInit(destroy, destroyDelay);
		}

		/// <summary>Takes a free worker from own pool and sends the worker to an object to fulfill it.</summary>
		/// <returns>Sent worker.</returns>
		public Unit SendWorker(BaseObject objToWork, ActionType action)
		{
			// Precondition: at least one free unit, which callers can check with haveFreeWorkers.
			// This is the first unit whose IsFree is true.
			Unit unit = workers.FirstOrDefault(a => a.IsFree);
			// A hidden unit, or one with no path point, starts its route from the house's own
			// point.
			if (unit.ObjectPathPoint == null || !unit.gameObject.activeSelf)
			{
				unit.ObjectPathPoint = this.ObjectPathPoint;
			}
			
			unit.gameObject.SetActive(true);
			
			unit.currentAction = action;
			unit.StartRunToWorkObject(objToWork);
			unit.isAtHome = false;
			
			CheckAnimWorkerAtHome();
			// The at-home animation stops only when no free slot is left.
			if (anim_workerAtHome != null && this.freeWorkersCount == 0)
			{
				anim_workerAtHome.Stop();
			}
			
			UpdateUnitIcons();
			return unit;
		}

		/// <summary>
		/// Plays the at-home animation and flags the unit as home. It does not hide the unit's
		/// GameObject.
		/// </summary>
		public void HandleWorkerReturnedHome(Unit worker)
		{
			CheckAnimWorkerAtHome();
			if (anim_workerAtHome != null)
			{
				anim_workerAtHome.Play();
			}
			
			worker.isAtHome = true;
			
			UpdateUnitIcons();
		}
		
		// Update unit that icon near house
		private void UpdateUnitIcons()
		{
			// The first N icons are shown, where N is the number of units at home. For example, 3
			// icons with 2 units home shows icons 0 and 1 and hides icon 2.
			for (int i = 0; i < iconUnit.Length; i++) 
			{
				if (i < workersAtHomeCount)
					iconUnit[i].GetComponent<Renderer>().enabled = true;
				else
					iconUnit[i].GetComponent<Renderer>().enabled = false;
			}
		}
		
		// Update sprite in house if units on work
		private void CheckAnimWorkerAtHome()
		{
			// Picks a sprite id by level 1 to 3 and by whether any slot is free. Any other level
			// leaves the sprite as it is. The method never touches anim_workerAtHome.
			if (IsHouse) 
			{
				tk2dSprite tkSprite = gameObject.transform.GetComponent<tk2dSprite>();
				if (level == 1)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(1);
					else
						tkSprite.SetSprite(3);
				}
				if (level == 2)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(0);
					else
						tkSprite.SetSprite(2);
				}
				if (level == 3)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(4);
					else
						tkSprite.SetSprite(5);
				}
			}
			if (IsHumoristHouse) 
			{
				tk2dSprite tkSprite = gameObject.transform.GetComponent<tk2dSprite>();
				if (level == 1)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(23);
					else
						tkSprite.SetSprite(21);
				}
				if (level == 2)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(22);
					else
						tkSprite.SetSprite(25);
				}
				if (level == 3)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(20);
					else
						tkSprite.SetSprite(24);
				}
			}
			// Workshop houses reuse the humorist ids exactly.
			if (IsWorkshopHouse) 
			{
				tk2dSprite tkSprite = gameObject.transform.GetComponent<tk2dSprite>();
				if (level == 1)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(23);
					else
						tkSprite.SetSprite(21);
				}
				if (level == 2)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(22);
					else
						tkSprite.SetSprite(25);
				}
				if (level == 3)
				{
					if (freeWorkersCount == 0)
						tkSprite.SetSprite(20);
					else
						tkSprite.SetSprite(24);
				}
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
