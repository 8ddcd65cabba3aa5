using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Brings the level's enemies onto the map. Each waits until its delay (seconds of game time
	/// since the level start) has passed and every object of its start conditions has been removed
	/// from the map; then it appears on the first point of its path and walks it.
	/// </summary>
	public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager>
	{
		/// <summary>
		/// Raised when the player has killed a gremlin, after the kill is counted.
		/// </summary>
		public event Action gremlinAchievement;

		public event Action<Gremlin> gremlinWasCreated_event;

		/// <summary>
		/// Raised when the player has killed a gremlin.
		/// </summary>
		public event Action gremlinWasDestroyed_event;

		private List<LDEnemyInfo> waitingEnemies = new List<LDEnemyInfo>();
		private List<Gremlin> enemies = new List<Gremlin>();
		private float levelTime;

		public void LoadData(List<LDEnemyInfo> enemiesInfo)
		{
			levelTime = 0f;
			waitingEnemies.AddRange(enemiesInfo);
		}

		public void ClearAll()
		{
			foreach (Gremlin enemy in enemies)
			{
				if (enemy != null)
				{
					enemy.DeInit(false, 0f);
					Destroy(enemy.gameObject);
				}
			}
			enemies.Clear();
			waitingEnemies.Clear();
			levelTime = 0f;
		}

		private void Update()
		{
			if (waitingEnemies.Count == 0)
			{
				return;
			}
			levelTime += AppTimer.I.gameDTime;
			foreach (LDEnemyInfo info in waitingEnemies.ToList())
			{
				if (levelTime >= info.delay && info.conditions.objectsToRemove.All(o => ObjectsManager.I.GetObjectById(o.obj_id) == null))
				{
					waitingEnemies.Remove(info);
					CreateEnemy(info);
				}
			}
		}

		private void CreateEnemy(LDEnemyInfo info)
		{
			// An enemy with no path has nowhere to appear.
			if (info.path.points.Count == 0)
			{
				return;
			}
			PathPoint startPoint = PathGraph.I.GetPathPointById(info.path.points[0].globalPathPoint_id);
			if (startPoint == null)
			{
				return;
			}
			ObjectType type = (ObjectType)info.objectType;
			GameObject go = Instantiate(ObjectsManager.I.GetPrefab(type), startPoint.PointPosition + BaseMoveableObject.WorkersLayer, Quaternion.identity);
			go.transform.parent = transform;

			Gremlin enemy = go.GetComponent<Gremlin>();
			enemy.ObjectID = info.id;
			enemy.ObjectPathPoint = startPoint;
			enemy.Init(type);
			enemies.Add(enemy);
			enemy.StartRoute(info.path.points);

			if (enemy.IsGremlin && gremlinWasCreated_event != null)
			{
				gremlinWasCreated_event(enemy);
			}
		}

		/// <summary>
		/// Takes the enemy off the map; a gremlin the player killed is counted in the profile.
		/// </summary>
		public void DestroyEnemy(Gremlin enemy, bool killed)
		{
			enemies.Remove(enemy);
			enemy.DeInit(false, 0f);
			Destroy(enemy.gameObject);
			if (killed && enemy.IsGremlin)
			{
				Player.I.GremlinFullCount++;
				Player.I.Save();
				if (gremlinWasDestroyed_event != null)
				{
					gremlinWasDestroyed_event();
				}
				if (gremlinAchievement != null)
				{
					gremlinAchievement();
				}
			}
		}
	}
}
