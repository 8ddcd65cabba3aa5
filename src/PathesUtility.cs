using System.Collections.Generic;

namespace TimeManagerEngine
{
	/// <summary>
	/// Shows the player what closes the way to an object: the obstacles on the ways from the houses
	/// to it pulse once.
	/// </summary>
	public class PathesUtility : wqLocalSingletonBehaviour<PathesUtility>
	{
		/// <summary>
		/// Null highlights nothing; a pulse ends by itself, so there is nothing to switch off.
		/// </summary>
		public void HighlightPathesForObject(BaseObject obj)
		{
			if (obj == null || obj.ObjectPathPoint == null)
			{
				return;
			}
			List<BaseMapObject> blockers = new List<BaseMapObject>();
			foreach (House house in ObjectsManager.I.housesList)
			{
				if (house == null || house.ObjectPathPoint == null)
				{
					continue;
				}
				PathInfo path = PathGraph.I.CalculatePath(house.ObjectPathPoint, obj.ObjectPathPoint, true);
				if (!path.ContainsObstacle)
				{
					continue;
				}
				for (int i = 1; i < path.Count - 1; i++)
				{
					foreach (BaseObject pointObj in path[i].PointObjects)
					{
						BaseMapObject blocker = pointObj as BaseMapObject;
						if (blocker != null && blocker.IsObstacle && !blockers.Contains(blocker))
						{
							blockers.Add(blocker);
						}
					}
				}
			}
			foreach (BaseMapObject blocker in blockers)
			{
				blocker.SmoothHighlight();
			}
		}
	}
}
