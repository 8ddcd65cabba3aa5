using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// An enemy that walks its route over the path graph and stuns every unit it comes close to.
	/// The player kills it by demolishing it (GameLogicManager); while workers are sent against it,
	/// it stands still and does not stun them.
	/// </summary>
	public class Gremlin : BaseMoveableObject
	{
		/// <summary>
		/// Units nearer than this (on the map plane) get stunned.
		/// </summary>
		private const float StunDistance = 60f;

		private bool isHunted;

		private void OnEnable()
		{
			if (uiItem != null)
			{
				uiItem.OnClick += HandleOnClick;
			}
		}

		private void OnDisable()
		{
			if (uiItem != null)
			{
				uiItem.OnClick -= HandleOnClick;
			}
		}

		private void HandleOnClick()
		{
			GameLogicManager.I.SelectObject(this);
		}

		/// <summary>
		/// Walks the points in order and waits each point's delay there (game time). After the last
		/// point the route starts again, leaving out the one-shot points; a route of one-shot points
		/// only ends at its last point.
		/// </summary>
		public void StartRoute(List<LDEnemyPathPoint> route)
		{
			StartCoroutine(GoRoute(route));
		}

		private IEnumerator GoRoute(List<LDEnemyPathPoint> route)
		{
			bool firstLap = true;
			while (true)
			{
				bool walked = false;
				foreach (LDEnemyPathPoint routePoint in route)
				{
					if (!firstLap && routePoint.isOneShot)
					{
						continue;
					}
					PathPoint point = PathGraph.I.GetPathPointById(routePoint.globalPathPoint_id);
					if (point == null)
					{
						continue;
					}
					walked = true;
					bool arrived = false;
					StartRunToObject(() => arrived = true, PathGraph.I.CalculatePath(ObjectPathPoint, point, false), null);
					while (!arrived)
					{
						yield return null;
					}
					PlayAnimation(ActionType.Act_None, "idle");
					float waited = 0f;
					while (waited < routePoint.delay || isHunted)
					{
						if (!isHunted)
						{
							waited += AppTimer.I.gameDTime;
						}
						yield return null;
					}
				}
				if (!walked)
				{
					yield break;
				}
				firstLap = false;
			}
		}

		private void Update()
		{
			// An order against the gremlin (its demolition) holds it until the order is done.
			bool hunted = currentAction_passive != ActionType.Act_None;
			if (hunted != isHunted)
			{
				isHunted = hunted;
				SetPause(hunted);
			}
			if (isHunted || !IsGremlin)
			{
				return;
			}
			foreach (House house in ObjectsManager.I.housesList)
			{
				foreach (Unit unit in house.workers)
				{
					if (unit == null || !unit.gameObject.activeSelf || unit.isAtHome || unit.isStunned || unit.target == this)
					{
						continue;
					}
					Vector2 distance = unit.transform.position - transform.position;
					if (distance.magnitude < StunDistance)
					{
						unit.StopBeforeStun();
						unit.DoStun();
					}
				}
			}
		}
	}
}
