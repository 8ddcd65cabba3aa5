namespace TimeManagerEngine
{
	/// <summary>
	/// The game's complexities. A profile stores its complexity as the number of the value.
	/// </summary>
	public static class SelectorComplexity
	{
		public enum Complexity
		{
			Easy = 0,
			Normal = 1,
			Hard = 2
		}
	}
}
