using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Base of a manager that lives for the whole run: the first instance is kept across scene
	/// loads (DontDestroyOnLoad), and any later one, such as the copy the next load of the same
	/// scene builds, destroys its GameObject in Awake without running DoAwake. I and Instance give
	/// the kept instance: the one registered, else the one FindObjectOfType finds, else a new one
	/// on a new GameObject named after the type. Put it on a root object of its own, since the
	/// whole object is kept or destroyed.
	/// </summary>
	public class wqGlobalSingletonBehaviour<T> : MonoBehaviour where T : wqGlobalSingletonBehaviour<T>
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		private static T instance;

		public static T I
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}

		public static T Instance
		{
			get { return I; }
		}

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

		// ------------------------------
		// 	INTERFACE METHODS
		// ------------------------------
		/// <summary>
		/// Runs once, in the Awake of the instance that is kept.
		/// </summary>
		public virtual void DoAwake()
		{
		}
	}
}
