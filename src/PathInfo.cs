using System.Collections.Generic;

namespace TimeManagerEngine
{
	/// <summary>
	/// A path: the points from the start to the end, both included. length is the walked distance,
	/// or PathPointToFind.PNT_NO_WAY when the end cannot be reached.
	/// </summary>
	public class PathInfo : List<PathPoint>
	{
		public float length;

		/// <summary>
		/// The path goes over an obstacle point, so it cannot be walked freely.
		/// </summary>
		public bool ContainsObstacle;

		public PathInfo()
		{
		}

		/// <summary>
		/// Copies the points and the values; the points themselves are shared.
		/// </summary>
		public PathInfo(PathInfo path) : base(path)
		{
			length = path.length;
			ContainsObstacle = path.ContainsObstacle;
		}
	}
}
