/*
 * Drives a worker unit's visuals and quest-item hauling on top of Unit. It picks a tool and an
 * animation name for each action, shows a carried-resource icon and bag when work yields a reward,
 * and spawns tool effects when animation events call in. Awake builds the six-slot quest table
 * before anything reads it. StartRunToWorkObject then marks the quest slot of the chosen obstacle,
 * and OnWorkComplete reads that slot to show the quest icon and either start a delivery or queue
 * the resource name. The Delivery coroutine retries TryRunToQuestHouse on timers and pops queued
 * names when a run succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Worker : Unit
    {        
        /// <summary>
        /// Tool and prop objects held by the worker. Each one is switched on by
        /// GetAnimationNameAndEnableObjects or the reward code and hidden in Start. kirka is the
        /// only one Start leaves visible, and it is the object Spawn_PickEffect checks.
        /// </summary>
        public GameObject               pick;
        public GameObject               hammer;
        public GameObject               axe;
        public GameObject               bag;
        public GameObject               kirka;

        /// <summary>
        /// Anchors for the effects spawned by the three Spawn_ methods. Each effect appears at its
        /// anchor, shifted on z.
        /// </summary>
        public Transform                pickEffectTransform;
        public Transform                hummerEffectTransform;
        public Transform                axeEffectTransform;

        /// <summary>
        /// Sprite above the worker that shows the carried resource or quest item. Its sprite name
        /// comes from GetResourceIcon or questico.
        /// </summary>
        public tk2dBaseSprite           ico_res;

        /// <summary>
        /// Taken from the parent of objectHouse in Start, so it stays null until Start has run.
        /// StartRunToWorkObject checks for null, but RunToQuestObject does not.
        /// </summary>
        public ObjectsManager       objectsManager;

        /// <summary>
        /// Scratch position shared by the effect methods and overwritten on every call.
        /// </summary>
        private Vector3                 effectPos = Vector3.zero;  

        /// <summary>
        /// Set by CheckWorkObject when the current obstacle is one of the quest types.
        /// OnWorkComplete reads it to decide whether to attempt a quest delivery.
        /// </summary>
        public bool questobj;
        public QuestObject questObject;
        /// <summary>
        /// Sprite name of the quest item for the current obstacle, such as "res_cart". It is shown
        /// on ico_res once quest work completes.
        /// </summary>
        private string questico;
        /// <summary>
        /// Quest slots keyed 0 to 5, each holding a sprite name and an enabled flag. The loops over
        /// it index by 0..Count-1, so the keys must stay contiguous from 0, or a lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private IDictionary<int, questResource> questobjEnabled;

        /// <summary>
        /// Quest resource names still waiting to be delivered. A name is added when
        /// TryRunToQuestHouse fails, and the last entry is removed when a later attempt succeeds
        /// while resourceQuestItemListUse is set.
        /// </summary>
        public List<string> questResourceList;

        #region unity functions

        /// <summary>
        /// Builds the quest table in Awake, which runs before Start and before any work order
        /// reaches CheckWorkObject, which indexes the table directly.
        /// </summary>
        void Awake()
        {
            LoadQuestobjectEnabled();
        }

        /// <summary>
        /// Hides the tools, bag and icon so the worker starts empty-handed, then registers the
        /// props with the base unit's animationRelatedObjects list. After that it finds the
        /// ObjectsManager and, if the manager holds quest objects, takes its first one as the
        /// current quest target.
        /// </summary>
        override protected void Start()
		{
			base.Start();

			pick.SetActive(false);
			hammer.SetActive(false);
			axe.SetActive(false);
			bag.SetActive(false);
			ico_res.gameObject.SetActive(false);

			animationRelatedObjects.Add(pick);
			animationRelatedObjects.Add(hammer);
			animationRelatedObjects.Add(axe);
			animationRelatedObjects.Add(bag);
			animationRelatedObjects.Add(kirka);

            objectsManager = objectHouse.transform.parent.GetComponent<ObjectsManager>();
            if (objectsManager.QuestObjectContains)
            {
                objectQuest = objectsManager.questObject[0];
                objectQuest = objectsManager.questObject[0];
                questObject = objectsManager.questObject[0];
            }
		}
		#endregion
		#region public methods

		/// <summary>
		/// Refreshes the quest target, since the manager's quest list may have changed since Start.
		/// It then classifies the new work object, clearing any carried icon and bag before the
		/// base unit starts moving. CheckWorkObject must run first so questobj and questico match
		/// this object when OnWorkComplete fires.
		/// </summary>
		public override void StartRunToWorkObject(BaseObject objToWork)
		{			
            if ((objectsManager != null) && objectsManager.QuestObjectContains)
            {         
                objectQuest = objectsManager.questObject[0];
                objectQuest = objectsManager.questObject[0];
                questObject = objectsManager.questObject[0];
            }

            CheckWorkObject(objToWork);

			ico_res.gameObject.SetActive(false);
			bag.SetActive(false);
		
			base.StartRunToWorkObject(objToWork);
		}
		#endregion

		#region private methods

		/// <summary>
		/// Empty override, so no base per-animation sound runs for workers. Work sounds come from
		/// the Spawn_ methods and WorkerAnimationEvents instead.
		/// </summary>
		protected override void CallSoundAccordingToAnimation(string animName)
		{
		}

		/// <summary>
		/// Turns a finished action into visible cargo and quest handling. The reward picks the
		/// icon, and any reward or working on the worker's own house sets needToReturnHomeAfterWork
		/// before base.OnWorkComplete runs. After the base call, a completed quest shows its icon,
		/// and the worker either starts Delivery or queues the current quest resource name.
		/// </summary>
		protected override void OnWorkComplete()
		{
			ResourcesAmount res = GameLogicManager.I.GetReward(currentAction,target);
			if (target.IsResource)
			{
				AudioManager.I.PlaySound(AudioClipId.sound_resources_picked);
			}

			if (res.haveResources)
			{
                // Only amount indexes 0 to 3 are scanned, and the first non-zero one wins. For
                // example, amounts {0, 5, 2, 0} give GetResourceIcon(1). If all four are zero,
                // ico_res keeps whatever sprite it had before.
                for (int i = 0; i <= 3; ++i)
				{
					if (res[i] == 0) 
						continue;
				
					ico_res.SetSprite(GetResourceIcon(i));
					break;
				}

				// Chest products don't show cargo here. RunToHouse shows the icon and bag once the
				// chest has been set to empty.
				if (!target.IsChestProduct) 
				{
					ico_res.gameObject.SetActive(true);
					bag.SetActive(true);
				}
			
				needToReturnHomeAfterWork = true;
			}

			if (objectHouse == target)
			{
				needToReturnHomeAfterWork = true;
			}

			base.OnWorkComplete();

            // Needs both a quest slot enabled by CheckWorkObject and the base unit's
            // questObjectWorkComplete. The latter is reset so the quest icon is shown once per
            // completion.
            if (CheckquestObject() && questObjectWorkComplete)
            {
                ico_res.gameObject.SetActive(true);
                ico_res.SetSprite(questico);
                questObjectWorkComplete = false;
            }

            // A pending list keeps delivery attempts going even when the current object is not a
            // quest obstacle. CheckWorkObject's default case clears questobj but leaves the
            // enabled slot as it was, so FindQuestResource can still return the earlier name.
            if (questobj || (questResourceList != null && questResourceList.Count > 0))
            {
                if (TryRunToQuestHouse())
                {
                    // After a successful run, the newest queued name is popped only while
                    // resourceQuestItemListUse is set. The flag is cleared so the same success
                    // cannot pop twice.
                    if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                    {
                        questResourceList.RemoveAt(questResourceList.Count - 1);
                        resourceQuestItemListUse = false;
                    }
                    QuestItemDelivery();
                }
                else
                {
                    if (questResourceList == null)
                    {
                        questResourceList = new List<string>();
                    }
                    // The Contains check stops the same quest resource from being queued twice.
                    if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                    {
                        questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                    }
                }
            }

            // Re-enables the bag after the base call and the quest handling have run, so a
            // rewarded non-chest job ends with the bag shown.
            if (res.haveResources && !target.IsChestProduct)
            {
                bag.SetActive(true);
            }

		}

        /// <summary>
        /// Runs Delivery as a coroutine, so its waits span frames and OnWorkComplete returns at
        /// once.
        /// </summary>
        private void QuestItemDelivery()
        {
            StartCoroutine(Delivery());
		}

        /// <summary>
        /// Retries deliveries on timers according to how many names are queued. The Count checks
        /// run one after another, so a block that changes the list can let a later block run too.
        /// For example, with 2 names queued: wait 2s, try; a success pops one, leaving 1; wait 2s;
        /// the 3 and 4 checks then fail and the coroutine ends. An empty list, or more than four
        /// names, does nothing.
        /// </summary>
        IEnumerator Delivery()
        {
            if (questResourceList.Count > 0)
            {
                if (questResourceList.Count == 1)
                {
                    yield return new WaitForSeconds(3f);
					if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(2f);
                }

                if (questResourceList.Count == 2)
                {
                    yield return new WaitForSeconds(2f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(2f);
                }

                // With three names queued there are two attempts 2s apart. The second attempt only
                // clears resourceQuestItemListUse on success and removes no entry.
                if (questResourceList.Count == 3)
                {
                    yield return new WaitForSeconds(2f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(2f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(2f);
                }

                // With four names queued there are four attempts, each after a 3s wait, and a 2s
                // wait at the end: 14s in all. Each success pops one name.
                if (questResourceList.Count == 4)
                {
                    yield return new WaitForSeconds(3f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(3f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(3f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(3f);
                    if (TryRunToQuestHouse())
                    {
                        if (questResourceList != null && questResourceList.Count > 0 && resourceQuestItemListUse == true)
                        {
                            questResourceList.RemoveAt(questResourceList.Count - 1);
                            resourceQuestItemListUse = false;
                        }
                    }
                    else
                    {
                        if (questResourceList == null)
                        {
                            questResourceList = new List<string>();
                        }
                        if (!(questResourceList.Contains(GetComponent<Worker>().FindQuestResource())))
                        {
                            questResourceList.Add(GetComponent<Worker>().FindQuestResource());
                        }
                    }
					yield return new WaitForSeconds(2f);
                }
            }
        }

		/// <summary>
		/// For a chest product, the chest is marked empty and the cargo icon and bag are shown
		/// here, after the base run home starts. OnWorkComplete skips showing them for chests.
		/// </summary>
		protected override void RunToHouse()
		{
			base.RunToHouse();

			if (target.IsChestProduct)
			{
				(target as ChestProduct).SetState(ChestProduct.State.empty);
				ico_res.gameObject.SetActive(true);
				bag.SetActive(true);
			}
		}	

		/// <summary>
		/// Switches on the tool for the action and returns its animation clip name. Tools are only
		/// enabled here; this method never switches one off. For obstacle removal, the lowercased
		/// ObjectType name is matched by substring, and later matches overwrite earlier ones. For
		/// example, Obst_Metalcoil gives "obst_metalcoil", which matches "metalco" and "coil", so
		/// the pick is used with "Pick". A null or empty result falls back to the base unit's
		/// choice.
		/// </summary>
		protected override string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
		{
			string name = null;

			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade)
			{	
				hammer.SetActive(true);
				name = "Hammer_2";
			}
			else if (action == ActionType.Act_Obst_Remove)
			{

				// Lowercasing lets the substring tests below match enum names such as Obst_Cart
				// regardless of case.
				string type = target.ObjectType.ToString().ToLower();

				if (type.Contains("wood"))
				{					
					axe.SetActive(true);
					name = "Hammer";
				}
				else if (type.Contains("food"))
				{					
					pick.SetActive(true);
					name = "Pick";
				}
                
                // Contains also matches inside longer names, so "coil" matches both obst_coil and
                // obst_metalcoil.
                if (type.Contains("metalco") || type.Contains("cart") || type.Contains("barrel") || type.Contains("scrapmetal") || type.Contains("electro") || type.Contains("coil"))
                {                 
                    pick.SetActive(true);
                    name = "Pick";
                }

                if (type.Contains("shotgun"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("binoculars"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("bagpipes"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("cork_helmet"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("golden_plate"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("glass_ball"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("key"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("kilt"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("knights_hemlet"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("maliiski_shit"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("stone_with"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("sword"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                if (type.Contains("toothy_coral"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                // This else joins only the balmoral check, so the stone/gem and swamp/pit/bridge
                // branches run whenever the name has no "balmoral". The stone/gem branch runs only
                // when no earlier check set a name, so "stone_with" keeps the axe alone.
                if (type.Contains("balmoral"))
                {
                    axe.SetActive(true);
                    name = "Hammer";
                }
                else
				if (name == null && (type.Contains("stone") || type.Contains("gem")))
				{					
					kirka.SetActive(true);
					name = "Hammer";
				}
				else if (type.Contains("swamp") || type.Contains("pit") || type.Contains("bridge"))
				{
					hammer.SetActive(true);
					name = "Hammer_2";
				}
			}
			else if (action == ActionType.Act_Obj_Work)
			{
				name = "take";
				bag.SetActive(true);
			}
			else if (action == ActionType.Acr_Obj_Enable)
			{
				hammer.SetActive(true);
				name = "Hammer_2";
			}

			// Covers removal of obstacles whose names match none of the substrings, and any action
			// not handled above.
			if (string.IsNullOrEmpty(name))
			{
				name = base.GetAnimationNameAndEnableObjects(action,animName);
			}

			return name;
		}

		#endregion

		#region effects

		/// <summary>
		/// Animation-event callback for the mining hit. It does nothing unless kirka is shown, so
		/// the sound and stone effect appear only when the stone/gem branch picked that tool.
		/// </summary>
		public void Spawn_PickEffect()
		{
			if (!kirka.activeSelf)
				return;

			AudioManager.I.PlaySound(AudioClipId.sound_worker_mine);

			effectPos = pickEffectTransform.position;
			// Each effect is placed 20 units lower on z than its anchor.
			effectPos.z -= 20f;

			EffectManager.I.CreateEffect(EffectType.kEffect_StoneDestruction, effectPos);
		}

		/// <summary>
		/// Not guarded by a tool check and plays no sound itself; WorkerAnimationEvents adds the
		/// build sound after calling it.
		/// </summary>
		public void Spawn_HummerEffect()
		{
			effectPos = hummerEffectTransform.position;
			effectPos.z -= 20f;
		
			EffectManager.I.CreateEffect(EffectType.kEffect_WorkSpark, effectPos);			
		}

		/// <summary>
		/// Plays only while the axe is shown, since other tools can share the "Hammer" clip that
		/// fires this event.
		/// </summary>
		public void Spawn_AxeEffect()
		{
			if (!axe.activeSelf)
				return;

			AudioManager.I.PlaySound(AudioClipId.sound_worker_cut);

			effectPos = axeEffectTransform.position;
			effectPos.z -= 20f;
		
			EffectManager.I.CreateEffect(EffectType.kEffect_WoodDestruction, effectPos);			
		}

        #endregion
		/// <summary>
		/// Turns a resource id into a quest object through objectsManager and forwards it to
		/// RunToQuestObject. It needs Start to have set objectsManager first.
		/// </summary>
		public void RunToQuestObject(int idResource)
		{
			RunToQuestObject(objectsManager.GetQuestObject(idResource));
		}
		#region quest

        /// <summary>
        /// Applies only to objects with an Obstacle component; for anything else questobj and
        /// questico keep their previous values. Each quest case clears all slots and enables
        /// exactly one, whose name matches questico. For example, Obst_Scrapmetal enables key 3
        /// ("res_scrapmetal"). The default case sets questico to "res_empty" but leaves the slots
        /// unchanged.
        /// </summary>
        private void CheckWorkObject(BaseObject objToWork)
        {
            if(objToWork.gameObject.GetComponent<Obstacle>() != null)
            {
                switch (objToWork.gameObject.GetComponent<Obstacle>().ObjectType)
                {
				case ObjectType.Obst_Coil:
                        questobj = true;
                        questico = "res_coil";
                        ClearQuestobjEnabled();
                        questobjEnabled[0].enabled = true;
                        return;                    
                    case ObjectType.Obst_Metalcoil: 
                        questobj = true;
                        questico = "res_metalcoil";
                        ClearQuestobjEnabled();
                        questobjEnabled[5].enabled = true;
						return;
				case ObjectType.Obst_Scrapmetal:
                        questobj = true;
                        questico = "res_scrapmetal";
                        ClearQuestobjEnabled();
                        questobjEnabled[3].enabled = true;
						return;
				case ObjectType.Obst_Barrel:
                        questobj = true;
                        questico = "res_barrel";
                        ClearQuestobjEnabled();
                        questobjEnabled[1].enabled = true;
						return;
				case ObjectType.Obst_Cart:
                        questobj = true;
                        questico = "res_cart";
                        ClearQuestobjEnabled();
                        questobjEnabled[2].enabled = true;
						return;
				case ObjectType.Obj_chest_product2: 
                        questobj = true;
                        questico = "res_electro";
                        ClearQuestobjEnabled();
                        questobjEnabled[4].enabled = true;
						return;
                    default: 
                        questobj = false;
                        questico = "res_empty";
                        return;
                }
                    
            }
        }

        /// <summary>
        /// Maps a reward index, compared as a ResourceType value, to its sprite name. Indexes
        /// outside the listed types give "res_empty".
        /// </summary>
        private string GetResourceIcon(int i)
        {
            switch (i)
            {
            case (int)ResourceType.Res_Food: 
                return "res_food";
            case (int)ResourceType.Res_Wood: 
                return "res_wood";
            case (int)ResourceType.Res_Stone: 
                return "res_stone";
            case (int)ResourceType.Res_Gem: 
                return "res_gem";
                case (int)ResourceType.Res_Coil:
                    return "res_coil";
                case (int)ResourceType.Res_Barrel:
                    return "res_barrel";
                case (int)ResourceType.Res_Cart:
                    return "res_cart";
                case (int)ResourceType.Res_Scrapmetal:
                    return "res_scrapmetal";
                case (int)ResourceType.Res_Electro:
                    return "res_electro";
                case (int)ResourceType.Res_Metalcoil:
                    return "res_metalcoil";
            default: 
                return "res_empty";
            }
        }

        /// <summary>
        /// Keys 0 to 5 are the slot numbers that CheckWorkObject enables. Each starts disabled.
        /// </summary>
        private void LoadQuestobjectEnabled()
        {
            questobjEnabled = new Dictionary<int, questResource>();
            questobjEnabled.Add(0, new questResource("res_coil",     false));
            questobjEnabled.Add(1, new questResource("res_barrel",   false));
            questobjEnabled.Add(2, new questResource("res_cart",     false));
            questobjEnabled.Add(3, new questResource("res_scrapmetal", false));
            questobjEnabled.Add(4, new questResource("res_electro",  false));
            questobjEnabled.Add(5, new questResource("res_metalcoil",  false));
        }
        /// <summary>
        /// Disables every slot in place. It does nothing if Awake has not built the table yet.
        /// </summary>
        private void ClearQuestobjEnabled()
        {
            if (questobjEnabled != null)
            {
                for (int i = 0; i < questobjEnabled.Count; i++)
                {
                    questobjEnabled[i].enabled = false;
                }
            }
        }
        /// <summary>
        /// True when any slot is enabled, that is, when the last classified obstacle was a quest
        /// type.
        /// </summary>
        private bool CheckquestObject()
        {
            if (questobjEnabled != null)
            {
                for (int i = 0; i < questobjEnabled.Count; i++)
                {
                    if (questobjEnabled[i].enabled == true)
                    {
                        return true;
                    }
                }
            }
                return false;
        }

        /// <summary>
        /// Returns the name of the lowest-keyed enabled slot, or null when none is enabled. Unlike
        /// CheckquestObject it has no null check, so it relies on Awake having run.
        /// </summary>
        public string FindQuestResource()
        {
            for (int i = 0; i < questobjEnabled.Count; i++)
            {
                if (questobjEnabled[i].enabled == true)
                {
                    return questobjEnabled[i].name;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Mutable slot entry. Its enabled flag is changed in place by CheckWorkObject and
        /// ClearQuestobjEnabled.
        /// </summary>
        public class questResource
        {
            public string name;
            public bool enabled;
            public questResource(string name, bool enabled)
            {
                this.name = name;
                this.enabled = enabled;
            }

        }
    }
}
