using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The level's walking graph: the path points and the joints between them, loaded from the
	/// level file. Paths are the shortest over the joints. A point holding an obstacle (other than a
	/// fern, which a walker waits at) can only be the start or the end of a path. A joint between two
	/// points that both hold a portal (or both a cableway, a tunnel crash or a subway) is a crossing:
	/// it can be taken only when both points are active, and it costs no distance.
	/// </summary>
	public class PathGraph : wqLocalSingletonBehaviour<PathGraph>
	{
		private Dictionary<int, PathPoint> points = new Dictionary<int, PathPoint>();
		private Dictionary<PathPoint, List<PathPoint>> joints = new Dictionary<PathPoint, List<PathPoint>>();

		public void LoadData(List<LDPathPoint> pathPoints, List<LDPathJoint> pathJoints)
		{
			foreach (LDPathPoint lpoint in pathPoints)
			{
				PathPoint point = new PathPoint();
				point.PointID = lpoint.id;
				point.PointPosition = new Vector3(lpoint.pos_x, lpoint.pos_y, 0f);
				points[lpoint.id] = point;
				joints[point] = new List<PathPoint>();
			}
			foreach (LDPathJoint ljoint in pathJoints)
			{
				PathPoint a = GetPathPointById(ljoint.point_id01);
				PathPoint b = GetPathPointById(ljoint.point_id02);
				// A joint naming a missing point, or a point twice, is left out.
				if (a == null || b == null || a == b || joints[a].Contains(b))
				{
					continue;
				}
				joints[a].Add(b);
				joints[b].Add(a);
			}
		}

		/// <summary>
		/// Null when the level has no point with this id.
		/// </summary>
		public PathPoint GetPathPointById(int id)
		{
			PathPoint point;
			points.TryGetValue(id, out point);
			return point;
		}

		public void ClearAll()
		{
			points.Clear();
			joints.Clear();
		}

		/// <summary>
		/// Always returns at least two points, from and to included (the same point twice when they
		/// are one). When obstacles close every way, the path over the obstacles is returned with
		/// length PNT_NO_WAY and ContainsObstacle set; when there is no way at all, it is just the
		/// two points.
		/// </summary>
		public PathInfo CalculatePath(PathPoint from, PathPoint to, bool ignoreObstacles)
		{
			PathInfo path = FindPath(from, to, ignoreObstacles);
			if (path == null && !ignoreObstacles)
			{
				path = FindPath(from, to, true);
				if (path != null)
				{
					path.length = PathPointToFind.PNT_NO_WAY;
				}
			}
			if (path == null)
			{
				path = new PathInfo();
				path.Add(from);
				path.Add(to);
				path.length = PathPointToFind.PNT_NO_WAY;
				path.ContainsObstacle = true;
			}
			return path;
		}

		/// <summary>
		/// Dijkstra over the joints; null when to cannot be reached.
		/// </summary>
		private PathInfo FindPath(PathPoint from, PathPoint to, bool ignoreObstacles)
		{
			if (from == to)
			{
				PathInfo samePoint = new PathInfo();
				samePoint.Add(from);
				samePoint.Add(to);
				return samePoint;
			}
			if (from == null || to == null || !joints.ContainsKey(from) || !joints.ContainsKey(to))
			{
				return null;
			}

			Dictionary<PathPoint, PathPointToFind> found = new Dictionary<PathPoint, PathPointToFind>();
			List<PathPointToFind> open = new List<PathPointToFind>();
			PathPointToFind start = new PathPointToFind(from);
			start.length = 0f;
			found[from] = start;
			open.Add(start);

			PathPointToFind end = null;
			while (open.Count > 0)
			{
				PathPointToFind cur = open[0];
				for (int i = 1; i < open.Count; i++)
				{
					if (open[i].length < cur.length)
					{
						cur = open[i];
					}
				}
				open.Remove(cur);
				cur.isDone = true;
				if (cur.point == to)
				{
					end = cur;
					break;
				}
				// Only the start and the end may hold a blocking obstacle.
				if (cur != start && !ignoreObstacles && cur.point.IsBlockingObstaclePoint)
				{
					continue;
				}

				foreach (PathPoint next in joints[cur.point])
				{
					float step;
					if (!CanCross(cur.point, next, out step))
					{
						continue;
					}
					PathPointToFind nextToFind;
					if (!found.TryGetValue(next, out nextToFind))
					{
						nextToFind = new PathPointToFind(next);
						found[next] = nextToFind;
						open.Add(nextToFind);
					}
					if (!nextToFind.isDone && cur.length + step < nextToFind.length)
					{
						nextToFind.length = cur.length + step;
						nextToFind.prev = cur;
					}
				}
			}
			if (end == null)
			{
				return null;
			}

			PathInfo path = new PathInfo();
			for (PathPointToFind p = end; p != null; p = p.prev)
			{
				path.Insert(0, p.point);
			}
			path.length = end.length;
			for (int i = 1; i < path.Count - 1; i++)
			{
				if (path[i].IsObstaclePoint)
				{
					path.ContainsObstacle = true;
				}
			}
			return path;
		}

		/// <summary>
		/// A joint between two points of the same crossing kind is a crossing (free, only when both
		/// ends are active); any other joint costs its length.
		/// </summary>
		private bool CanCross(PathPoint a, PathPoint b, out float step)
		{
			step = Vector2.Distance(a.PointPosition, b.PointPosition);
			int kind = CrossingKind(a);
			if (kind == 0 || kind != CrossingKind(b))
			{
				return true;
			}
			step = 0f;
			return IsCrossingActive(a) && IsCrossingActive(b);
		}

		private int CrossingKind(PathPoint p)
		{
			foreach (BaseObject obj in p.PointObjects)
			{
				if (obj == null)
				{
					continue;
				}
				if (obj.IsPortal)
				{
					return 1;
				}
				if (obj.IsCableway)
				{
					return 2;
				}
				if (obj.IsTunnelCrash)
				{
					return 3;
				}
				if (obj.IsSubway)
				{
					return 4;
				}
			}
			return 0;
		}

		private bool IsCrossingActive(PathPoint p)
		{
			return p.IsActivatedPortalPoint || p.IsRepairedCablewayPoint || p.IsBrokenTunnelCrashPoint || p.IsBrokenSubwayPoint;
		}
	}
}
