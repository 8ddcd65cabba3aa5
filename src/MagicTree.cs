/*
 * A building whose Restore marks it restored and plays its Animation component. Init only defers
 * to the base class.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

namespace TimeManagerEngine
{
    #region Файл «MagicTree»
    [Serializable]
    public class MagicTree : BaseBuilding
	{
		#region Поля
		#region Поля «UnityEngine»
		#endregion
		#region Поля «.NET»
		[HideInInspector]
		public bool isRestore;
		public Animation m_Animator;
		#endregion
		#endregion
		#region Методы
		#region Методы «UnityEngine»
		#endregion
		#region Методы «.NET»
		public override void Init(TimeManagerEngine.ObjectType objType)
		{
			base.Init(objType);
		}
		public void Restore()
		{
			isRestore = true;
			m_Animator.Play();
		}
		#endregion
		#endregion
	}
	#endregion
}
