/*
 * Portals link up in pairs that share the same additionalInfo_1 and additionalInfo_2. The first
 * portal of a pair waits in a static list, and the second links both and leaves the list. A portal
 * starts inactive when additionalInfo_1 == 1. Since both ends match on that value, the two ends
 * start in the same state, and Activate switches both on. When an object enters the partner
 * portal, HandleMoveableObjectEnteredOtherPortal moves it to this portal's work point and shows an
 * effect at both ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	#region Файл «Portal»
	public class Portal : BaseBuilding
	{
		#region Поля
		#region Поля «UnityEngine»
		#endregion
		#region Поля «.NET»
		[HideInInspector]
		public bool isActivated = false;
		private Portal otherPortal;
		/// <summary>
		/// Static, so it is shared by every portal. It is null while no portal waits for a partner.
		/// </summary>
		private static List<Portal> portalsHaventOtherPortal;
		#endregion
		#endregion
		#region Методы
		#region Методы «UnityEngine»
		public override void Init(TimeManagerEngine.ObjectType objType)
		{
			base.Init(objType);
			this.isActivated = (this.additionalInfo_1 != 1);
			this.spriteObject.ForceCreateCollider();
			if (this.otherPortal == null)
			{
				this.FindOtherPortal();
			}
		}
		#endregion
		#region Методы «.NET»
		private void FindOtherPortal()
		{
			// Assigns otherPortal inside the condition. A match links the two portals both ways
			// and removes the waiting one from the list.
			if (portalsHaventOtherPortal != null && 
			    (this.otherPortal = portalsHaventOtherPortal.FirstOrDefault(x => x.additionalInfo_1.Equals(this.additionalInfo_1)
			                                                     && x.additionalInfo_2.Equals(this.additionalInfo_2))) != null)
			{
				this.otherPortal.otherPortal = this;
				portalsHaventOtherPortal.Remove(this.otherPortal);
				if (portalsHaventOtherPortal.Count == 0)
				{
					// Reset to null when empty, so the next unmatched portal creates a new list.
					portalsHaventOtherPortal = null;
				}
			}
			else 
			{
				if (portalsHaventOtherPortal == null)
				{
					portalsHaventOtherPortal = new List<Portal>();
				}
				portalsHaventOtherPortal.Add(this);
			}
		}

		public void Activate()
		{
			if (this.isActivated)
			{
				return;
			}
			
			// Passes true so the partner is switched on too.
			Activate(true);
		}
		
		public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
		{
			if (!isActivated)
				return;
			
			// Takes x and y from this portal's work point and keeps the object's own z, so its
			// depth does not change.
			obj.transform.position = new Vector3(fakeWorkPoint.visualPoint.transform.position.x,
			                                     fakeWorkPoint.visualPoint.transform.position.y,
			                                     obj.transform.position.z);

			CreateUnitTeleportedEffect();
			otherPortal.CreateUnitTeleportedEffect();
			AudioManager.I.PlaySound(AudioClipId.sound_portal);
		}

		private void CreateUnitTeleportedEffect()
		{
			effectPos = transform.position;
			// The effect is placed 20 units lower in z than the portal.
			effectPos.z -= 20f;
			effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos, null, true);
		}

		private void Activate(bool activateOtherPortal)
		{
			this.isActivated = true;
			// Drops "_disabled" from the current sprite name to show the active sprite.
			this.spriteObject.SetSprite(this.objectsAtlas, this.spriteObject.CurrentSprite.name.Replace("_disabled", ""));
			this.spriteObject.ForceCreateCollider();
			if (activateOtherPortal)
			{
				// Passes false so the partner does not call back into this portal.
				this.otherPortal.Activate(false);
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
