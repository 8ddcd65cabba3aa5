namespace TimeManagerEngine
{
	/// <summary>
	/// The action table read from Config/config.tsv: what each action costs (with its time) and
	/// what it gives. ConfigParser fills it.
	/// </summary>
	public class ConfigData
	{
		public ODActionResourcesData costs;
		public ODActionResourcesData gives;
	}
}
