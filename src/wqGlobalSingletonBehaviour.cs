using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Base of a manager that lives for the whole run: the first instance is kept across scene
	/// loads (DontDestroyOnLoad), and any later one, such as the copy the next load of the same
	/// scene builds, destroys its GameObject in Awake without running DoAwake. I and Instance give
	/// the kept instance. Put it on a root object of its own, since the whole object is kept or
	/// destroyed.
	/// </summary>
	public class wqGlobalSingletonBehaviour<T> : wqSingletonBehaviour<T> where T : wqGlobalSingletonBehaviour<T>
	{
		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		protected virtual void Awake()
		{
			// The instance may already be this one when I found it before its Awake ran.
			if (instance == null || instance == this)
			{
				instance = (T)this;
				DontDestroyOnLoad(gameObject);
				DoAwake();
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
