using System;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Hands out the sprite animation library of map objects that get their animator at run time
	/// (e.g. the waterlily obstacle), by object type.
	/// </summary>
	public class AnimationsLibsManager : wqLocalSingletonBehaviour<AnimationsLibsManager>
	{
		[Serializable]
		public class ObjectAnimationLib
		{
			public ObjectType objectType;
			public tk2dSpriteAnimation library;
		}

		[SerializeField]
		private ObjectAnimationLib[] animationLibs;

		/// <summary>
		/// The first library listed for the object's type; null when its type has none.
		/// </summary>
		public tk2dSpriteAnimation GetSpriteAnimationForObj(BaseObject obj)
		{
			for (int i = 0; i < animationLibs.Length; i++)
			{
				if (animationLibs[i].objectType == obj.ObjectType)
				{
					return animationLibs[i].library;
				}
			}
			return null;
		}
	}
}
