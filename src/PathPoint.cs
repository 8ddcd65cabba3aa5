using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// A node of the level's path graph. PointID -1 marks a synthetic point that is not in the graph
	/// (a unit's own position or a work point). The objects standing on the point register
	/// themselves in PointObjects, and the flags below are read from them, so they change as soon
	/// as an object is restored, activated or removed.
	/// </summary>
	public class PathPoint
	{
		public int PointID;

		public Vector3 PointPosition;

		public List<BaseObject> PointObjects = new List<BaseObject>();

		/// <summary>
		/// A portal that can teleport stands here.
		/// </summary>
		public bool IsActivatedPortalPoint
		{
			get { return PointObjects.Any(x => x != null && x.IsPortal && (x as Portal).isActivated); }
		}

		/// <summary>
		/// A restored cableway station stands here.
		/// </summary>
		public bool IsRepairedCablewayPoint
		{
			get { return PointObjects.Any(x => x != null && x.IsCableway && (x as Cableway).isRestore); }
		}

		/// <summary>
		/// A tunnel crash that is broken through (its last stage) stands here.
		/// </summary>
		public bool IsBrokenTunnelCrashPoint
		{
			get { return PointObjects.Any(x => x != null && x.IsTunnelCrash && (x as TunnelCrash).isActivated); }
		}

		/// <summary>
		/// A subway that is opened (its last stage) stands here.
		/// </summary>
		public bool IsBrokenSubwayPoint
		{
			get { return PointObjects.Any(x => x != null && x.IsSubway && (x as Subway).isActivated); }
		}

		/// <summary>
		/// An obstacle is registered here: removed obstacles and opened ferns unregister themselves.
		/// </summary>
		public bool IsObstaclePoint
		{
			get { return PointObjects.Any(x => x != null && x.IsObstacle); }
		}

		/// <summary>
		/// An obstacle that stops a walker is registered here. A fern does not stop one: the walker
		/// waits at it until it is opened (a fireman opens it).
		/// </summary>
		public bool IsBlockingObstaclePoint
		{
			get { return PointObjects.Any(x => x != null && x.IsObstacle && !x.IsFern); }
		}
	}
}
