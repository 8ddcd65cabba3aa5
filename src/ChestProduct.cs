/*
 * Models a map chest that starts closed, decodes up to two resource kinds from its level data and,
 * once opened, plays a short work animation before spawning a reward object that flies out of it.
 * Init decodes the packed additionalInfo values and calls getConditionChest, which turns off the
 * second resource when its collection item is already unlocked. Update starts playAnim only while
 * the chest is open, the second resource is active and no product exists. OnProductionFinished
 * launches the fly effect, and OnItemFlyFinish instantiates the product, registers it with
 * ObjectsManager and clears the animation flag.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class ChestProduct : BaseMapObject
	{
		/// <summary>
		/// Selects the sprite: close and open show full-chest art and empty shows the drained
		/// chest; additionalInfo_1 == 1 picks right-facing art, and any other value picks
		/// left-facing art.
		/// </summary>
		public enum State
		{
			close,
			open,
			empty
		}

		public State state;
		public ResourcesAmount res_from;
		public ResourceType type_from;
		public ResourceType type_from2;
		[HideInInspector] public ObjectType creator;
		public BaseObject product;
		public ResourceType product_type;
		public ResourceType product_type2;

		public GameObject m_ActiveHumoristIcon;

		/// <summary>
		/// Set at the start of playAnim and cleared in OnItemFlyFinish, so it covers both the work
		/// animation and the item flight; ShouldProduce refuses to start another run while it is
		/// true.
		/// </summary>
		protected bool isProductionAnimationPlaying;
		/// <summary>
		/// Read only in OnItemFlyFinish, where a non-null value gives the product a
		/// RewardMultiplier of 3 instead of 1.
		/// </summary>
		private Humorist m_CurrentHumorist;
		private LevelDataManager levelData;

		/// <summary>
		/// Checked before the fly effect is created and again when it lands, so a chest flagged
		/// destroyed spawns nothing.
		/// </summary>
		private bool destroyed;
		/// <summary>
		/// True only when additionalInfo_3 supplied a second resource whose collection item is
		/// still locked; Update requires it, so without it the chest never produces.
		/// </summary>
		private bool typefrom2active = false;
		
		public int NumberChest = 0;
		
		/// <summary>
		/// Raised right after the fly effect is launched; productFlyFinish_event follows once the
		/// product object has been spawned.
		/// </summary>
		public event Action productCreated_event;
		public event Action productFlyFinish_event;

		public override void Init (ObjectType objType)
		{
			base.Init (objType);

			spriteObject.ForceCreateCollider();
			
			SetState(State.close);

			res_from = new ResourcesAmount();
			// additionalInfo_2 packs type*1000 + count, e.g. 5012 gives resource type 5 with count
			// 12.
			type_from = (ResourceType)(additionalInfo_2 / 1000);
			int count = additionalInfo_2 % 1000;
			res_from[type_from] = count;
			product_type = type_from;
			
			if (additionalInfo_3 > 0)
			{
				// Only the thousands part is used, offset by 7, e.g. additionalInfo_3 = 3000 gives
				// ResourceType 10.
				type_from2 = (ResourceType) (additionalInfo_3 / 1000 + 7);
				product_type2 = type_from2;
				typefrom2active = true;
				getConditionChest();
			}
			getConditionChest();
		}

		public void SetState(State newState)
		{
			state = newState;
			if (state == State.close)
			{
				if (additionalInfo_1 == 1)
				{
					spriteObject.SetSprite(objectsAtlas, "sunduk_close_right");
				}
				else
				{
					spriteObject.SetSprite(objectsAtlas, "sunduk_close_left");
				}
				
			}	
			else if (state == State.open)
			{
				AudioManager.I.PlaySound(AudioClipId.sound_chest_open);
				if(additionalInfo_1 == 1)
				{
					spriteObject.SetSprite(objectsAtlas, "sunduk_open_full_right");
				}
				else
				{
					spriteObject.SetSprite(objectsAtlas, "sunduk_open_full_left");
				}
			}	
			else if (state == State.empty)
			{
				if(additionalInfo_1 == 1)
				{
					spriteObject.SetSprite(objectsAtlas, "sunduk_open_empty_right");
				}
				else
				{
					spriteObject.SetSprite(objectsAtlas, "sunduk_open_empty_left");
				}
			}
			spriteObject.ForceCreateCollider();
		}

		protected override void Update()
		{
			base.Update();
			

			// Checked every frame; because isProductionAnimationPlaying is set at the top of
			// playAnim, a second coroutine cannot start before the first run has finished.
			if (ShouldProduce() && state == State.open && typefrom2active == true)
			{
				StartCoroutine(playAnim());
			}
		}

		protected virtual bool ShouldProduce()
		{
			return product == null
			       && !isProductionAnimationPlaying //prevents production during animation sequence
			       && AppTimer.Instance.gameTimeScale > 0; //выключает производство во время показа окон
		}

		/// <summary>
		/// Accumulates game delta time, scaled by the production-speed boost, until one unit of
		/// time has passed, then calls OnProductionFinished. It restarts workAnim whenever none of
		/// its cycle parts is playing. With a coefficient of 2, for example, it completes after
		/// about half a unit of game time.
		/// </summary>
		protected virtual IEnumerator playAnim()
		{
			isProductionAnimationPlaying = true;
			int time = 1;
			if (time == 0) time = 2;
			if (workAnim != null)
				workAnim.Play();

			float passedTime = 0;
			while (passedTime < time)
			{
				if (!IsAllWorkersArrived)
				{
					passedTime += AppTimer.I.gameDTime * BoostsManager.I.ProductionSpeedCoeff;
				}
				else
				{
					passedTime += AppTimer.I.gameDTime * BoostsManager.I.ProductionSpeedCoeff;
				}
				// Yields once per frame, so passedTime advances a single step per frame.
				yield return true;
				//restart animation
				if (workAnim != null)
					if (!workAnim.cycleParts.Any(a => a.isPlaying))
						workAnim.Play();
			}

			//done
			OnProductionFinished();
		}

		protected virtual int GetProductionTime()
		{
			return ObjectsDataManager.I.GetProductionTime(ObjectType);
		}

		[ContextMenu("PRODUCE")]
		protected virtual void OnProductionFinished()
		{
			if (workAnim != null)
				workAnim.StopImmediately();

			ObjectType resType = GetResType();

			// Unless IsChestProduct is set, the chest switches to its empty art as soon as
			// production ends.
			if (!IsChestProduct)
				SetState(State.empty);

			Vector3 targetPos;
			// A non-zero spawnPoint offset from the chest takes priority; only when all three
			// components are approximately zero is the visual position of a random work point
			// used.
			if (!Mathf.Approximately(spawnPoint.x, 0) || !Mathf.Approximately(spawnPoint.y, 0) ||
			    !Mathf.Approximately(spawnPoint.z, 0))
				targetPos = transform.position + spawnPoint;
			else
				targetPos = workPoints.RandomElement().visualPoint.position;
			
			// The fly target is offset by 20 in z, while the spawned product in OnItemFlyFinish
			// uses 9.5, so the two sit at different depths.
			targetPos.z -= 20;

			if(destroyed)
				return;
			
			EffectItemFly fly = EffectManager.I.CreateEffect(EffectType.kEffect_ItemFly, targetPos, null, false).gameObject.GetComponent<EffectItemFly>();
			// The lambda captures resType, so the product spawned on landing matches the item that
			// was flying.
			fly.OnFinishEffect += () => OnItemFlyFinish(resType);
			fly.Play(transform.position, targetPos, resType);

			if(productCreated_event != null)
				productCreated_event();
		}

		/// <summary>
		/// Maps product_type2 to the ObjectType with the same name; Enum.Parse throws if no such
		/// ObjectType exists.
		/// </summary>
		protected virtual ObjectType GetResType()
		{
			return (ObjectType)Enum.Parse(typeof(ObjectType), product_type2.ToString());
		}

		protected virtual void OnItemFlyFinish(ObjectType rewardType)
		{
			if(destroyed)
				return;
			
			GameObject prefab = ObjectsManager.I.GetPrefab(rewardType);

			Vector3 targetPos;
			if (!Mathf.Approximately(spawnPoint.x, 0) || !Mathf.Approximately(spawnPoint.y, 0) ||
			    !Mathf.Approximately(spawnPoint.z, 0))
				targetPos = transform.position + spawnPoint;
			else
				targetPos = workPoints.RandomElement().visualPoint.position;

			targetPos.z -= 9.5f;

			// Parenting the product to the chest makes it move with the chest and be destroyed
			// along with it.
			GameObject productObject = GameObject.Instantiate(prefab, targetPos, Quaternion.identity);
			productObject.transform.parent = transform;
			
			// While product is non-null, ShouldProduce returns false, so the chest produces
			// nothing more.
			product = productObject.GetComponent<BaseObject>();
			product.ObjectID = Mathf.Abs(productObject.GetHashCode());
			product.ObjectPathPoint = ObjectPathPoint;
			product.Init(rewardType);

			if ( m_CurrentHumorist != null )
			{
				product.RewardMultiplier = 3;
			}
			else
			{
				product.RewardMultiplier = 1;
			}

			(product as Obstacle).creator = this.ObjectType;
			
			ObjectsManager.I.objectsList.Add(product);
			
			isProductionAnimationPlaying = false;

			if(productFlyFinish_event != null)
				productFlyFinish_event();
		}

		/// <summary>
		/// Maps each listed collection item to index 0–13 for CheckCollectionItemUnlock. If that
		/// item is already unlocked, typefrom2active is cleared so the chest stops producing. A
		/// still-locked item leaves product_type2 as it was, and a resource not listed changes
		/// neither field.
		/// </summary>
		private void getConditionChest()
		{
			switch (product_type2)
			{
					case ResourceType.Res_shotgun:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(0) == false)
						{
							product_type2 = ResourceType.Res_shotgun;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_binoculars:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(1) == false)
						{
							product_type2 = ResourceType.Res_binoculars;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_bagpipes:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(2) == false)
						{
							product_type2 = ResourceType.Res_bagpipes;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_cork_helmet:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(3) == false)
						{
							product_type2 = ResourceType.Res_cork_helmet;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_golden_plate:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(4) == false)
						{
							product_type2 = ResourceType.Res_golden_plate;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_glass_ball:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(5) == false)
						{
							product_type2 = ResourceType.Res_glass_ball;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_key:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(6) == false)
						{
							product_type2 = ResourceType.Res_key;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_kilt:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(7) == false)
						{
							product_type2 = ResourceType.Res_kilt;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_knights_hemlet:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(8) == false)
						{
							product_type2 = ResourceType.Res_knights_hemlet;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_maliiski_shit:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(9) == false)
						{
							product_type2 = ResourceType.Res_maliiski_shit;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_stone_with:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(10) == false)
						{
							product_type2 = ResourceType.Res_stone_with;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_sword:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(11) == false)
						{
							product_type2 = ResourceType.Res_sword;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_toothy_coral:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(12) == false)
						{
							product_type2 = ResourceType.Res_toothy_coral;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
					case ResourceType.Res_balmoral:
					{
						if (LevelDataManager.I.CheckCollectionItemUnlock(13) == false)
						{
							product_type2 = ResourceType.Res_balmoral;
						}
						else
						{
							typefrom2active = false;
						}
						break;
					}
			}
		}
	}
}
