/*
 * A castle that starts invisible but keeps a collider; Restore shows it, turns on its particles
 * and loops its alpha between 0 and 1 with Mathf.PingPong on Time.time, one second each way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine 
{
	public class Castle  : BaseBuilding
	{
		public GameObject m_Particles;
		[HideInInspector]
		public bool isRestore=false;

		public override void Init (ObjectType objType)
		{
			base.Init(objType);
			spriteObject.ForceCreateCollider();
			spriteObject.GetComponent<Renderer>().enabled=false;
		}

		public void Restore()
		{
			spriteObject.GetComponent<Renderer>().enabled=true;
			m_Particles.SetActive(true);
			StartCoroutine(CastleAnimation());
			isRestore = true;
		}

		private IEnumerator CastleAnimation()
		{
			Color startColor = spriteObject.color;
			while(true)
			{
				spriteObject.color = new Color(startColor.r, startColor.g, startColor.b, Mathf.PingPong(Time.time, 1));
				yield return null;
			}
		}
	}
}
