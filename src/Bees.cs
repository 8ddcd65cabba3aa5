/*
 * Drives an eagle that flies from this object to a nest. HideBees claims the first restored and
 * unengaged Beehives under the same parent, detaches the eagle child and starts fly. fly sets the
 * animator's "up" flag and half a second later sets up. From then on each Update moves the eagle
 * toward a point beside the nest until it lands exactly there and is reparented to the nest.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace TimeManagerEngine 
{
	public class Bees : BaseMapObject
	{
		public GameObject bees;
		public Animator beesAnimator;
		public ParticleSystem beesParticles;
		public float speed = 4f;
		public GameObject objectTarget;
		bool leftp = false;
		bool endfly = false;
		bool up = false;
		public GameObject eaglego;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			Vector3 pos = ObjectPathPoint.PointPosition;
			pos.z = 300;
			bees.transform.position = pos;
			// The third child is taken as the eagle.
			eaglego = transform.GetChild(2).gameObject;
		}

		public void HideBees()
		{
			objectTarget = GetNest();
			if (objectTarget != null)
			{
				objectTarget.GetComponent<Beehives>().engaged = true;
				// Moved up to this object's parent, so its movement no longer follows this
				// transform.
				eaglego.transform.parent = gameObject.transform.parent;
				StartCoroutine(fly());
			}
		}

		protected override void Update()
		{
			base.Update();
			flyEagle();
		}

		/// <summary>
		/// An eagle left of the nest faces -90 and sets leftp, so it heads for the point 80 units
		/// left of the nest; otherwise it faces 90 and heads 80 units right. An equal x leaves the
		/// rotation as it is, and after landing it faces forward.
		/// </summary>
		void Rotate()
		{
			if (!endfly)
			{
				if (eaglego.transform.position.x < objectTarget.transform.position.x)
				{
					eaglego.transform.rotation = Quaternion.Euler(0, -90, 0);
					leftp = true;
				}
				else if (eaglego.transform.position.x > objectTarget.transform.position.x)
				{
					eaglego.transform.rotation = Quaternion.Euler(0, 90, 0);
				}
			}
			else
			{
				eaglego.transform.rotation = Quaternion.Euler(0, 0, 0);
			}
		}

		IEnumerator fly()
		{
			beesAnimator.SetBool("up", true);
			yield return new WaitForSeconds(0.5f);
			up = true;
			Rotate();
			Vector3 pos = transform.position;
			// The effect appears 60 units below this object and 10 units lower on z.
			pos.y -= 60;
			pos.z -= 10;
			EffectManager.I.CreateEffect(EffectType.kEffect_CommonMagic, pos);
			beesParticles.Stop();
			yield return new WaitForSeconds(4f);
		}

		void flyEagle()
		{
			if (up)
			{
				if (leftp)
				{
					// Moves at most 8 units per frame, regardless of frame time, toward a spot 60
					// units above the nest.
					eaglego.transform.position = Vector3.MoveTowards(eaglego.transform.position, new Vector3(objectTarget.transform.position.x - 80, objectTarget.transform.position.y + 60, objectTarget.transform.position.z), 8.0f);
				}
				else
				{
					eaglego.transform.position = Vector3.MoveTowards(eaglego.transform.position, new Vector3(objectTarget.transform.position.x + 80, objectTarget.transform.position.y + 60, objectTarget.transform.position.z), 8.0f);
				}
			}

			if (leftp)
			{
				// Exact equality works because MoveTowards returns the target itself once it is
				// within one step.
				if (eaglego.transform.position == new Vector3(objectTarget.transform.position.x - 80, objectTarget.transform.position.y + 60, objectTarget.transform.position.z))
				{
					up = false;
					endfly = true;
					Rotate();
					eaglego.transform.SetParent(objectTarget.transform);
					// Fixed offset inside the nest.
					eaglego.transform.localPosition = new Vector3(-22, -22, -112);
					beesAnimator.SetBool("up", false);
					beesAnimator.SetBool("down", true);
				}
			}
			else
			{
				if (up && eaglego.transform.position == new Vector3(objectTarget.transform.position.x + 80, objectTarget.transform.position.y + 60, objectTarget.transform.position.z))
				{
					up = false;
					endfly = true;
					Rotate();
					eaglego.transform.SetParent(objectTarget.transform);
					eaglego.transform.localPosition = new Vector3(-22, -22, -112);
					beesAnimator.SetBool("up", false);
					beesAnimator.SetBool("down", true);
				}
			}
		}

		GameObject GetNest()
		{
			// The nest it returns is marked engaged, so a later search skips it; returns null when
			// no restored, free nest exists.
			foreach (Beehives nest in gameObject.transform.parent.GetComponentsInChildren<Beehives>())
			{
				if (!nest.engaged && nest.isRestore)
				{
					nest.engaged = true;
					return nest.gameObject;
				}
			}
			return null;
		}
	}
}
