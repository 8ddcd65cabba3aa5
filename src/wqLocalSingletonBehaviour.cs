using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Base of a manager that belongs to one scene and is destroyed with it. I and Instance give
	/// the scene's instance: the one registered by its Awake, else the one FindObjectOfType finds
	/// in the scene, else a new one on a new GameObject named after the type.
	/// </summary>
	public class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : wqLocalSingletonBehaviour<T>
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
						// The new object is a scene object, so the next scene load destroys it.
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

		/// <summary>
		/// Whether an instance is registered and not destroyed; unlike I, never creates one.
		/// </summary>
		public static bool Inited
		{
			get { return instance != null; }
		}

		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		protected virtual void Awake()
		{
			instance = (T)this;
			DoAwake();
		}

		public virtual void OnDestroy()
		{
			DoDestroy();
			if (instance == this)
			{
				instance = null;
			}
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

		/// <summary>
		/// Runs at the start of OnDestroy, while the instance is still registered.
		/// </summary>
		public virtual void DoDestroy()
		{
		}
	}
}
