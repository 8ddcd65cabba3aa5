using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Base of a manager that belongs to one scene and is destroyed with it, so I and Instance
	/// give the scene's instance; one they create is a scene object that the next scene load
	/// destroys.
	/// </summary>
	public class wqLocalSingletonBehaviour<T> : wqSingletonBehaviour<T> where T : wqLocalSingletonBehaviour<T>
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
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
		/// Runs at the start of OnDestroy, while the instance is still registered.
		/// </summary>
		public virtual void DoDestroy()
		{
		}
	}
}
