using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// What wqLocalSingletonBehaviour and wqGlobalSingletonBehaviour share: I and Instance give the
	/// registered instance, else the one FindObjectOfType finds in the scene, else a new one on a
	/// new GameObject named after the type. Each subclass registers its instance in its Awake.
	/// </summary>
	public class wqSingletonBehaviour<T> : MonoBehaviour where T : wqSingletonBehaviour<T>
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		protected static T instance;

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
		// 	INTERFACE METHODS
		// ------------------------------
		/// <summary>
		/// Runs at the end of Awake, once the instance is registered.
		/// </summary>
		public virtual void DoAwake()
		{
		}
	}
}
