/*
 * Eagle map object that idles on its perch and, when HideEagle finds a restored, free EagleNest
 * among its siblings, detaches its eaglego child and flies it to that nest. The fly coroutine
 * waits half a second, sets up, turns the bird toward the nest and spawns a magic effect. From
 * then on, flyEagle in Update moves the bird toward a point offset from the nest. On arrival it
 * parents the bird to the nest and switches the animator to down.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class Eagle : BaseMapObject
	{
		public float speed = 4;
		public GameObject bees;
		public Animator beesAnimator;
		public ParticleSystem beesParticles;
		public Renderer renderer_pathBlocker;
		public GameObject objectTarget;
		private bool leftp;
		private bool endfly;
		private bool up;
		private bool upcomplete;
		private bool soundlock;

		public GameObject eaglego;
		
		public override void Init (ObjectType objType)
		{
			base.Init (objType);

			Vector3 pos = ObjectPathPoint.PointPosition;
			pos.z = 300;
			bees.transform.position =  pos;
			// Expects the eagle visual to be the third child of this transform.
			eaglego = transform.GetChild(2).gameObject;
			
			transform.position = new Vector3(transform.position.x, transform.position.y, 730);
			StartCoroutine(idleAnimation());
		}

		public void HideEagle()
		{
			// GetNest already marks the chosen nest as engaged; a null result leaves the eagle
			// where it is.
			objectTarget = GetNest();
			if (objectTarget != null)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, 0);
				objectTarget.GetComponent<EagleNest>().engaged = true;
				// Moving eaglego under this object's parent lets it fly independently of the
				// eagle's own transform.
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
		/// Faces the bird by its x position relative to the target: -90 degrees about y when it is
		/// left of the nest (also setting leftp), 90 when right, unchanged when level. After
		/// landing it resets to identity.
		/// </summary>
		private void Rotate()
		{
			if (endfly == false)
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

		private IEnumerator fly()
		{
			beesAnimator.SetBool("up", true);
			yield return new WaitForSeconds(0.5f);
			up = true;
			Rotate();
			// The magic effect appears 60 units below the eagle and 10 lower in z.
			Vector3 vector = transform.position;
			vector.y -= 60;
			vector.z -= 10;
			EffectManager.I.CreateEffect(EffectType.kEffect_CommonMagic, vector );
			
			beesParticles.Stop();
			yield return new WaitForSeconds(4f);

		}

		/// <summary>
		/// While up, moves eaglego at most 8 units per frame toward a point 80 units beside the
		/// nest (to its left when leftp, otherwise to its right), 60 above it and 437 lower in z.
		/// soundlock makes the eagle sound play only once. MoveTowards lands exactly on the target,
		/// so the Vector3 equality checks below eventually pass.
		/// </summary>
		private void flyEagle()
		{
			if (up == true)
			{
				
				if (leftp == true)
				{
					eaglego.transform.position = Vector3.MoveTowards(eaglego.transform.position,
						new Vector3(objectTarget.transform.position.x - 80, objectTarget.transform.position.y + 60, objectTarget.transform.position.z - 437),
						8);
					if (soundlock == false)
					{
						AudioManager.I.PlaySound(AudioClipId.sound_eagle);
						soundlock = true;
					}
					
				}
				else
				{
					eaglego.transform.position = Vector3.MoveTowards(eaglego.transform.position,
						new Vector3(objectTarget.transform.position.x + 80, objectTarget.transform.position.y + 60, objectTarget.transform.position.z - 437),
						8);
					if (soundlock == false)
					{
						AudioManager.I.PlaySound(AudioClipId.sound_eagle);
						soundlock = true;
					}

				}

				upcomplete = true;
			}

			if (upcomplete == true )
			{
				if (leftp == true)
				{
					if (eaglego.transform.position == new Vector3(objectTarget.transform.position.x - 80,
						objectTarget.transform.position.y + 60, objectTarget.transform.position.z - 437))
					{
						up = false;
						endfly = true;
						Rotate();
						// On landing, the bird becomes a child of the nest at a fixed local
						// offset, and clearing up stops further movement.
						eaglego.transform.SetParent(objectTarget.transform);
						
						eaglego.transform.localPosition = new Vector3(-22, -22, -352);
						beesAnimator.SetBool("up", false);
						beesAnimator.SetBool("down", true);


						

					}
					
				}
				else
				{
					if (eaglego.transform.position == new Vector3(objectTarget.transform.position.x + 80,
						objectTarget.transform.position.y + 60, objectTarget.transform.position.z - 437))
					{
						up = false;
						endfly = true;
						Rotate();
						eaglego.transform.SetParent(objectTarget.transform);
						eaglego.transform.localPosition = new Vector3(-22, -22, -352);
						beesAnimator.SetBool("up", false);
						beesAnimator.SetBool("down", true);
						
			
						

					}
				}
				

			}
			
		}

		/// <summary>
		/// Scans every EagleNest under the parent in hierarchy order and claims the first one that
		/// is restored and not engaged; returns null when none qualifies.
		/// </summary>
		private GameObject GetNest()
		{
			EagleNest[] objects = transform.parent.GetComponentsInChildren<EagleNest>();
			foreach (var obj in objects)
			{
				if (obj.engaged == false && obj.isRestore == true)
				{
					obj.engaged = true;
					return obj.gameObject;
				}
				
			}

			return null;
		}

		private IEnumerator idleAnimation()
		{
			// The int overload of Random.Range excludes the upper bound, so the idle start is
			// delayed by a whole 0–4 seconds.
			yield return new WaitForSeconds(Random.Range(0, 5));
			beesAnimator.SetBool("idle", true);
		}
	}
}
