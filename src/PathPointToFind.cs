namespace TimeManagerEngine
{
	/// <summary>
	/// A path point as the shortest path search sees it: the distance found to it so far and the
	/// point it was reached from.
	/// </summary>
	public class PathPointToFind
	{
		/// <summary>
		/// Length of a path that does not exist.
		/// </summary>
		public const float PNT_NO_WAY = -1f;

		public PathPoint point;
		public float length = float.MaxValue;
		public PathPointToFind prev;
		public bool isDone;

		public PathPointToFind(PathPoint point)
		{
			this.point = point;
		}
	}
}
