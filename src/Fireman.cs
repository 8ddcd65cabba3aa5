namespace TimeManagerEngine
{
	/// <summary>
	/// The worker of the fireman houses (prefab_fireman). On the way it opens the closed ferns that
	/// other units have to wait at (BaseMoveableObject).
	/// </summary>
	public class Fireman : Unit
	{
	}
}
