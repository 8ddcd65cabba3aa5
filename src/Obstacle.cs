/*
 * A map obstacle that Init sets up by its type. A fern gets a child prefab, a rotation picked by
 * additionalInfo_1 and a path blocker. A waterlily gets a sprite animator and, when the flag is
 * set, a kraken child. Three bridge types grow a child after a delay. Collectible types receive a
 * collection id. When DeInit destroys one of them, OnDestroy records it in the player's unlocks
 * and in the ObjectsManager list. FernOpened opens a fern so that paths can pass it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Collections;

namespace TimeManagerEngine
{
	#region Файл «Obstacle»
	[Serializable]
	public class Obstacle : BaseMapObject
	{
		#region Поля
		#region Поля «UnityEngine»
		/// <summary>
		/// Set only for ferns; it stays null for other types.
		/// </summary>
		private Animator fernAnimator;
		/// <summary>
		/// Name of the Animator bool that drives the fern's open and closed states.
		/// </summary>
		private const string kIsOpenedBoolName = "IsOpened";
		public Renderer renderer_pathBlocker;
		#endregion
		#region Поля «.NET»
		[HideInInspector]
		public ObjectType creator;
		private bool iscollectionitem = false;
		private bool taken = false;
		public ObjectType objectresource;
		private int collectionid;
		private bool scaleLocked;
		#endregion
		#region Свойства
		/// <summary>
		/// Non-fern obstacles have no animator and always report false.
		/// </summary>
		public bool IsOpened
		{
			get
			{
				if (this.fernAnimator == null)
				{
					return false;
				}
				
				return this.fernAnimator.GetBool(kIsOpenedBoolName);
			}
		}
		#endregion
		#endregion
		#region Методы
		#region Методы «UnityEngine»
		public override void Init(TimeManagerEngine.ObjectType objType)
		{
			base.Init(objType);
			this.spriteObject.ForceCreateCollider();
			
			// Stores the type from Init so that CollectionItemCheck can map it to a collection id.
			this.objectresource = objType;
			
			CollectionItemCheck();
			if (this.IsFern)
			{
				renderer_pathBlocker.gameObject.SetActive(true);
				
				Transform fernTransform = GameObject.Instantiate<GameObject>(ObjectsManager.I.prefab_fern).transform;
				
				fernTransform.parent = this.transform;
				fernTransform.localPosition = new Vector3(0, 0, 20);
				fernTransform.name = "fern";
				
				// The fern child stands in for the obstacle, so the obstacle's own renderer is
				// hidden.
				GetComponent<Renderer>().enabled = false;

				// Variants 1 to 3 tilt the fern differently. Any other value keeps the prefab's
				// rotation.
				if (this.additionalInfo_1 == 1)
				{
					fernTransform.localEulerAngles = new Vector3(15f, 180f, 330f);
				}
				if (this.additionalInfo_1 == 2)
				{
					fernTransform.localEulerAngles = new Vector3(15f, 180f, 15f);
				}
				if (this.additionalInfo_1 == 3)
				{
					fernTransform.localEulerAngles = new Vector3(15f, 180f, 60f);
				}

				this.fernAnimator = fernTransform.gameObject.GetComponent<Animator>();
				
				Transform idleParticlesTransform = fernTransform.Find("IdleParticles");
				
				if (idleParticlesTransform)
				{
					ParticleSystem idleParticles = idleParticlesTransform.GetComponent<ParticleSystem>();
					if (idleParticles)
					{
						switch (this.additionalInfo_1)
						{
						case 1:
							// startRotation takes radians, so the degrees are converted. For
							// example, -30° is about -0.524 rad, matching the 330° tilt of variant
							// 1.
							idleParticles.startRotation = -30f * Mathf.Deg2Rad;
							break;
						case 2:
							idleParticles.startRotation = 0;
							break;
						case 3:
							idleParticles.startRotation = 15f * Mathf.Deg2Rad;
							break;
						}
					}
				}
			}

			if(this.IsWaterlily)
			{
				tk2dSpriteAnimator spriteAnimator = this.gameObject.AddComponent<tk2dSpriteAnimator>();
				spriteAnimator.Library = AnimationsLibsManager.I.GetSpriteAnimationForObj(this);
				spriteAnimator.playAutomatically = false;

				// A value of 1 hides the waterlily's own mesh and places a kraken child at a fixed
				// offset instead.
				bool showWaterlily = this.additionalInfo_1 == 1;
				GetComponent<MeshRenderer>().enabled = !showWaterlily;
				if(showWaterlily)
				{
					Transform kraken = GameObject.Instantiate<GameObject>(ObjectsManager.I.prefab_kraken).transform;
					kraken.parent = this.transform;
					kraken.name = "kraken";
					kraken.localPosition = new Vector3(-8.5f, 12.8f, 25.3f);
					kraken.localEulerAngles = new Vector3(315, 0, 0);
				}
			}
			
			if (this.ObjectType == ObjectType.Obst_Bridge06
			    || this.ObjectType == ObjectType.Obst_Bridge05
			    || this.ObjectType == ObjectType.Obst_Bridge04)
			{
				// Only these three bridge types get the delayed rescale.
				StartCoroutine(ScalePosition());
			}
		}
		#endregion
		#region Методы «.NET»
		public void FernOpened()
		{
			AudioManager.I.PlaySound(AudioClipId.sound_fern_opened);
			
			// Opens the fern and takes it off its path point's object list. It also disables the
			// collider and hides the blocker, so units can pass.
			this.fernAnimator.SetBool(kIsOpenedBoolName, true);
			objectPathPoint?.PointObjects.Remove(this);
			
			GetComponent<MeshCollider>().enabled = false;
			
			if (objectPathPoint != null)
			{
				objectPathPoint.PointObjects.Remove(this);
			}
			
			renderer_pathBlocker.gameObject.SetActive(false);
		}
		
		private IEnumerator FernIdle()
		{
			// Counts 30 seconds of game time from AppTimer. Then it closes the fern, turns the
			// collider back on and re-adds the fern to its path point.
			float maxTime = 30f;
			float currentTime = 0f;
			while (currentTime < maxTime)
			{
				currentTime += AppTimer.I.gameDTime;
				yield return null;
			}
			
			this.fernAnimator.SetBool(kIsOpenedBoolName, false);
			GetComponent<MeshCollider>().enabled = true;
			
			if (objectPathPoint != null)
			{
				objectPathPoint.PointObjects.Add(this);
			}
		}
		
		/// <summary>
		/// Maps each collectible type to a fixed index, from 0 to 13, into
		/// Player.collectionitemUnlock. Types not listed leave iscollectionitem false, so OnDestroy
		/// records nothing for them.
		/// </summary>
		private void CollectionItemCheck()
		{
			switch (this.objectresource)
			{
				case ObjectType.Res_bagpipes:
					this.iscollectionitem = true;
					this.collectionid = 2;
					this.ObjectType = ObjectType.Res_bagpipes;
				break;
				case ObjectType.Res_balmoral:
					this.iscollectionitem = true;
					this.collectionid = 13;
					this.ObjectType = ObjectType.Res_balmoral;
				break;
				case ObjectType.Res_binoculars:
					this.iscollectionitem = true;
					this.collectionid = 1;
					this.ObjectType = ObjectType.Res_binoculars;
				break;
				case ObjectType.Res_cork_helmet:
					this.iscollectionitem = true;
					this.collectionid = 3;
					this.ObjectType = ObjectType.Res_cork_helmet;
				break;
				case ObjectType.Res_glass_ball:
					this.iscollectionitem = true;
					this.collectionid = 5;
					this.ObjectType = ObjectType.Res_glass_ball;
				break;
				case ObjectType.Res_golden_plate:
					this.iscollectionitem = true;
					this.collectionid = 4;
					this.ObjectType = ObjectType.Res_golden_plate;
				break;
				case ObjectType.Res_key:
					this.iscollectionitem = true;
					this.collectionid = 6;
					this.ObjectType = ObjectType.Res_key;
				break;
				case ObjectType.Res_kilt:
					this.iscollectionitem = true;
					this.collectionid = 7;
					this.ObjectType = ObjectType.Res_kilt;
				break;
				case ObjectType.Res_knights_hemlet:
					this.iscollectionitem = true;
					this.collectionid = 8;
					this.ObjectType = ObjectType.Res_knights_hemlet;
				break;
				case ObjectType.Res_maliiski_shit:
					this.iscollectionitem = true;
					this.collectionid = 9;
					this.ObjectType = ObjectType.Res_maliiski_shit;
				break;
				case ObjectType.Res_shotgun:
					this.iscollectionitem = true;
					this.collectionid = 0;
					this.ObjectType = ObjectType.Res_shotgun;
				break;
				case ObjectType.Res_stone_with:
					this.iscollectionitem = true;
					this.collectionid = 10;
					this.ObjectType = ObjectType.Res_stone_with;
				break;
				case ObjectType.Res_sword:
					this.iscollectionitem = true;
					this.collectionid = 11;
					this.ObjectType = ObjectType.Res_sword;
				break;
				case ObjectType.Res_toothy_coral:
					this.iscollectionitem = true;
					this.collectionid = 12;
					this.ObjectType = ObjectType.Res_toothy_coral;
				break;
			}
		}
		
		/// <summary>
		/// Raises the unlock entry to 1 only when it is below 1, so higher values already stored
		/// are kept.
		/// </summary>
		private void CollectionCheck(int id)
		{
			if(Player.Instance.collectionitemUnlock[collectionid] < 1)
			{
				Player.Instance.collectionitemUnlock[collectionid] = 1;
			}
		}

		/// <summary>
		/// Removing the obstacle from the map for good (destroy) is how a worker takes it.
		/// </summary>
		public override bool DeInit(bool destroy = false, float destroyDelay = 0f)
		{
			this.taken = destroy;
			return base.DeInit(destroy, destroyDelay);
		}

		/// <summary>
		/// Collection progress is recorded when a taken object is destroyed, so it happens once per
		/// object; the copy that flies from its building and the items that a level left or
		/// restarted destroys are not found.
		/// </summary>
		void OnDestroy()
		{
			if(this.iscollectionitem && this.taken)
			{
				CollectionCheck(this.collectionid);
				// Holds the id of the item found last, even when that item is already in the list.
				ObjectsManager.Instance.idcollectionitem = this.collectionid;
				// Keeps the list free of duplicate ids even when the same item is found twice, and counts
				// each item once, as the finish panel shows one entry of the list per item counted.
				if(!ObjectsManager.Instance.collectionItemList.Contains(this.collectionid))
				{
				   ObjectsManager.Instance.collectionItemList.Add(this.collectionid);
				   ObjectsManager.Instance.findCollectItems++;
				}
				// Set on every find, duplicates included.
				ObjectsManager.Instance.showCollectItems = true;
			}
		}

		/// <summary>
		/// After 4 seconds, adds 1.2 and 1.1 to the x and y scale of the second child. For example,
		/// a scale of 1 becomes 2.2 by 2.1. The obstacle needs at least two children.
		/// </summary>
		private IEnumerator ScalePosition()
		{
			yield return new WaitForSeconds(4f);
			transform.GetChild(1).localScale += new Vector3(1.2f, 1.1f);
		}

		public int counter = 1;

		#endregion
		#endregion
	}
	#endregion
}
