namespace TimeManagerEngine
{
	/// <summary>
	/// A walking chest enemy (kObject_Enemy_Chest): it walks its route like a gremlin, at full
	/// speed, and stuns nobody (only the gremlin type stuns).
	/// </summary>
	public class Chest : Gremlin
	{
	}
}
