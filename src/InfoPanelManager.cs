/*
 * Shows a single hint panel above a selected map object or collection-scene object, filled with
 * the labels and the resource cost and reward that fit that object's type and state. ShowInfoPanel
 * picks one of a few label presets from the object's type and, for restorable objects, from a
 * state flag. Each preset ends in InfoPanel, which hides the panel already showing, moves the
 * shared container above the object, and refills the reused need and give buffers. It then picks
 * an entry of panels by how many resource kinds are needed. Only one panel is tracked as shown at
 * a time, through currShowedPanel.
 */
using UnityEngine;

using DG.Tweening;

namespace TimeManagerEngine
{
	/// <summary>
	/// Holds the panel prefabs and the scratch state shared by both ShowInfoPanel overloads; other
	/// code reaches it through InfoPanelManager.I-style access from the generic base.
	/// </summary>
	public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager>
	{
		/// <summary>
		/// Parent that all panels sit under; SetPosition moves this container, not the panel, so
		/// whichever panel is picked appears at the same spot.
		/// </summary>
		public Transform panelsContainer;

		/// <summary>
		/// Indexed by the number of resource kinds with a positive need, minus one: no need or one
		/// kind uses entry 0, two kinds use entry 1. The BaseMapObject path falls back to the last
		/// entry when there are more kinds than entries.
		/// </summary>
		public InfoPanel[] panels;

		/// <summary>
		/// Scratch vector reused by both SetPosition overloads so no new Vector3 is built per call.
		/// </summary>
		Vector3 pos = Vector3.zero;

		/// <summary>
		/// World-space lift of 100 units on y, so the panel sits above the object's pivot rather
		/// than over it.
		/// </summary>
		Vector3 panelOffset = new Vector3(0, 100, 0);

		/// <summary>
		/// Reused cost buffer; every InfoPanel call clears it before refilling, and the same
		/// instance is handed to Show each time.
		/// </summary>
		ResourcesAmount resNeed = new ResourcesAmount();

		/// <summary>
		/// Reused reward buffer, cleared and refilled by every InfoPanel call alongside resNeed.
		/// </summary>
		ResourcesAmount resGive = new ResourcesAmount();

		/// <summary>
		/// The panel currently visible, or null when none; HideInfoPanel relies on it to hide
		/// exactly one panel.
		/// </summary>
		InfoPanel currShowedPanel;

		/// <summary>
		/// Action chosen for the current object; InfoPanel fetches it from GameLogicManager and may
		/// replace it with Act_Res_Product for obstacles created by another object.
		/// </summary>
		ActionType objAction;

		/// <summary>
		/// Loop index and counter are fields rather than locals; they are only meaningful inside a
		/// single InfoPanel call.
		/// </summary>
		int i;
		int counter;

		#region Show info panel funcs for BaseMapObject

		/// <summary>
		/// Routes the object to a label preset by its type. A type not listed in any case shows
		/// nothing and also leaves any panel that is already open, since only InfoPanel hides the
		/// previous one.
		/// </summary>
		public void ShowInfoPanel(BaseMapObject obj)
		{
			switch (obj.ObjectType)
			{
				// Building places are described by the type they will become, read from
				// BuildingArea.objToBuild inside InfoBuild.
				case ObjectType.Obj_BuildingPlace:
					InfoBuild(obj);
					break;

				// First- and second-stage buildings use the upgrade labels; InfoPanel then decides
				// whether a next stage exists to price.
				case ObjectType.Obj_House01:
				case ObjectType.Obj_House02:

				case ObjectType.Obj_WizardHouse01:
				case ObjectType.Obj_WizardHouse02:

				case ObjectType.Obj_FiremanHouse01:
				case ObjectType.Obj_FiremanHouse02:

				case ObjectType.Obj_Mill01:
				case ObjectType.Obj_Mill02:

				case ObjectType.Obj_Sawmill01:
				case ObjectType.Obj_Sawmill02:

				case ObjectType.Obj_Quarry01:
				case ObjectType.Obj_Quarry02:

				case ObjectType.Obj_Mine01:
				case ObjectType.Obj_Mine02:
					
				case ObjectType.Obj_HumoristHouse01:
				case ObjectType.Obj_HumoristHouse02:
					
				case ObjectType.Obj_WorkshopHouse01:
				case ObjectType.Obj_WorkshopHouse02:
					InfoUpgrade(obj);
					break;

				// Third-stage buildings also take the upgrade labels, but InfoPanel clears their
				// cost, so only the reward is shown.
				case ObjectType.Obj_House03:

				case ObjectType.Obj_WizardHouse03:

				case ObjectType.Obj_FiremanHouse03:

				case ObjectType.Obj_Mill03:

				case ObjectType.Obj_Sawmill03:

				case ObjectType.Obj_Quarry03:

				case ObjectType.Obj_Mine03:
					
				case ObjectType.Obj_HumoristHouse03:
					
				case ObjectType.Obj_WorkshopHouse03:
					InfoUpgrade(obj);
					break;

				// Resource obstacles and item obstacles show both a cost and a give label.
				case ObjectType.Obst_Stone01:
				case ObjectType.Obst_Stone02:
				case ObjectType.Obst_Stone03:

				case ObjectType.Obst_Wood01:
				case ObjectType.Obst_Wood02:
				case ObjectType.Obst_Wood03:

				case ObjectType.Obst_Food01:
				case ObjectType.Obst_Food02:
				case ObjectType.Obst_Food03:

				case ObjectType.Obst_Gem01:
				case ObjectType.Obst_Gem02:
				case ObjectType.Obst_Gem03:

				case ObjectType.Obst_shotgun:
				case ObjectType.Obst_binoculars:
				case ObjectType.Obst_bagpipes:
				case ObjectType.Obst_cork_helmet:
				case ObjectType.Obst_golden_plate:
				case ObjectType.Obst_glass_ball:
				case ObjectType.Obst_key:
				case ObjectType.Obst_kilt:
				case ObjectType.Obst_knights_hemlet:
				case ObjectType.Obst_maliiski_shit:
				case ObjectType.Obst_stone_with:
				case ObjectType.Obst_sword:
				case ObjectType.Obst_toothy_coral:
				case ObjectType.Obst_balmoral:

				case ObjectType.Obst_Coil:

				case ObjectType.Obst_Barrel:

				case ObjectType.Obst_Cart:
				
				case ObjectType.Obst_Scrapmetal:

				case ObjectType.Obj_chest_product2:
					
				case ObjectType.Obst_Metalcoil:
					InfoGiveResources(obj);
					break;

				// Obstacles in this group get an empty give label; InfoPanel still computes a
				// reward, and the label string is the only difference from the give preset.
				case ObjectType.Obst_Swamp01:
				case ObjectType.Obst_Swamp02:
				case ObjectType.Obst_Swamp03:

				case ObjectType.Obst_Pit01:
				case ObjectType.Obst_Pit02:
				case ObjectType.Obst_Pit03:

				case ObjectType.Obst_Bridge01:
				case ObjectType.Obst_Bridge02:
				case ObjectType.Obst_Bridge03:
				case ObjectType.Obst_Bridge04:

				case ObjectType.Obst_Slepyhead:
				case ObjectType.Obst_Waterlily:
				case ObjectType.Obst_Troll:
                case ObjectType.Obst_Fern01:

				case ObjectType.Obst_Troll2:
				case ObjectType.Obst_Slepyhead2:

				case ObjectType.Obst_Ghost:
				case ObjectType.Obst_Wolf:
				case ObjectType.Obst_Bear:
				case ObjectType.Obst_Idol:
				case ObjectType.Obst_Mantikora:
				case ObjectType.Obst_Mummy:
				case ObjectType.Obst_Sphinks:
				case ObjectType.Obst_Yeti:
				case ObjectType.Obst_Cyclop:

				case ObjectType.Obst_Bridge05:
				case ObjectType.Obst_Bridge06:
				case ObjectType.Obst_Bridge07:
				case ObjectType.Obst_Bridge08:

				case ObjectType.Obst_Bogomol:
				case ObjectType.Obst_Iceman:
				case ObjectType.Obst_Leon:
				case ObjectType.Obst_Lohnes:
				case ObjectType.Obst_Ricar:
				case ObjectType.Obst_RobotBlack:
					InfoNotGiveResources(obj);
					break;

				// Loose resource and item pickups use the give preset, the same as the separate
				// Res_ cases that follow.
				case ObjectType.Res_Food:
				case ObjectType.Res_Wood:
				case ObjectType.Res_Stone:
				case ObjectType.Res_Gem:

				case ObjectType.Res_Key:

				case ObjectType.Res_shotgun:
				case ObjectType.Res_binoculars:
				case ObjectType.Res_bagpipes:
				case ObjectType.Res_cork_helmet:
				case ObjectType.Res_golden_plate:
				case ObjectType.Res_glass_ball:
				case ObjectType.Res_key:
				case ObjectType.Res_kilt:
				case ObjectType.Res_knights_hemlet:
				case ObjectType.Res_maliiski_shit:
				case ObjectType.Res_stone_with:
				case ObjectType.Res_sword:
				case ObjectType.Res_toothy_coral:
				case ObjectType.Res_balmoral:

				case ObjectType.Res_Coil:

				case ObjectType.Res_Barrel:
					InfoGiveResources(obj);
					break;

				case ObjectType.Res_Cart:
					InfoGiveResources(obj);
					break;

				case ObjectType.Res_Scrapmetal:
					InfoGiveResources(obj);
					break;

				case ObjectType.Res_Electro:
					InfoGiveResources(obj);
					break;

				case ObjectType.Res_Metalcoil:
					InfoGiveResources(obj);
					break;

				// This and the next restorable objects share one pattern: the object is cast to
				// its own class and, once its restored flag is set, shows the give preset; before
				// that it shows the no-give preset. The cast assumes the ObjectType matches the
				// class.
				case ObjectType.Obj_DeadTree:
					if ((obj as DeadTree).isRestored)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Castle:
					if ((obj as Castle).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_GardenTree:
					if ((obj as GardenTree).state == GardenTree.State.tree)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;
    			case ObjectType.Obj_Stoneheadge:
    				if ((obj as Stoneheadge).isRestore)
    				{
    					InfoGiveResources(obj);
    				}
    				else
    				{
    					InfoNotGiveResources(obj);
    				}
    				break;
				// The test is inverted here: the give preset applies while the water column is not
				// destroyed.
				case ObjectType.Obj_WaterColumn:
					if (!(obj as WaterColumn).isDestroyed)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_MagicTree:
					if ((obj as MagicTree).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Behives:
					if ((obj as Beehives).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_EagleNest:
					if ((obj as EagleNest).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_FishNet:
					if ((obj as FishNet).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Portal:
					if ((obj as Portal).isActivated)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Cableway:
					if ((obj as Cableway).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Wharf:
					if ((obj as Wharf).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;
				
				case ObjectType.Obj_Altar:
					if ((obj as Altar).isRestored)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;
				
				case ObjectType.Obj_Statue:
					if ((obj as Statue).isRestore)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				// A destroyed lantern goes to InfoBuild, which has a matching branch that uses the
				// build labels; an intact one uses the give preset.
				case ObjectType.kObject_Obj_Lantern01:
					if (!(obj as Lantern).isDestroyed)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoBuild(obj);
					}
					break;
					
				// Only the enable state counts as active; any other state shows the no-give
				// preset.
				case ObjectType.Obj_JackLantern:
					if ((obj as JackLantern).state == JackLantern.State.enable)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;
					
				case ObjectType.Obj_Christmas_Tree:
					if ((obj as ChristmasTree).state == ChristmasTree.State.enable)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;
					
					
				case ObjectType.Obj_Christmas_Ball:
					if ((obj as ChristmasBall).state == ChristmasBall.State.tree)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				// All of these types are read through the common QuestObject class, and its
				// IsCompleted flag chooses between the two presets.
				case ObjectType.Obj_airballoon_basket:
				case ObjectType.Obj_airballoon:
				case ObjectType.Obj_head_sfinks:
				case ObjectType.Obj_Holding_device:
				case ObjectType.Obj_lapa_sfinks:
				case ObjectType.Obj_observatory:
				case ObjectType.Obj_ray_gun:
				case ObjectType.Obj_sfinks:
				case ObjectType.Obj_ship:
				case ObjectType.Obj_tower:
				case ObjectType.Obj_radiotower:
				case ObjectType.Obj_tent:

				case ObjectType.Obj_dirfinder:
				case ObjectType.Obj_meteoshield:
				case ObjectType.Obj_powerhouse:
				case ObjectType.Obj_boer:
				case ObjectType.Obj_harvester:
				case ObjectType.Obj_steamram:
				case ObjectType.Obj_spybaloon:
				case ObjectType.Obj_steamboat:
				case ObjectType.Obj_superweapon:

					if ((obj as QuestObject).IsCompleted)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;
					
				// Subway and tunnel crash switch on an activation flag rather than a restore flag.
				case ObjectType.Obj_Subway:
					
					if ((obj as Subway).isActivated)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				case ObjectType.Obj_Tunnel_Crash:
					if ((obj as TunnelCrash).isActivated)
					{
						InfoGiveResources(obj);
					}
					else
					{
						InfoNotGiveResources(obj);
					}
					break;

				// Collection items, the hall, farms and bees always use the give preset, whatever
				// their state.
				case ObjectType.Coll_shotgun:
				case ObjectType.Coll_binoculars:
				case ObjectType.Coll_bagpipes:
				case ObjectType.Coll_cork_helmet:
				case ObjectType.Coll_golden_plate:
				case ObjectType.Coll_glass_ball:
				case ObjectType.Coll_key:
				case ObjectType.Coll_kilt:
				case ObjectType.Coll_knights_hemlet:
				case ObjectType.Coll_maliiski_shit:
				case ObjectType.Coll_stone_with:
				case ObjectType.Coll_sword:
				case ObjectType.Coll_toothy_coral:
				case ObjectType.Coll_balmoral:

				case ObjectType.Obj_Hall:
				case ObjectType.Obj_Farm01:
				case ObjectType.Obj_Farm02:
				case ObjectType.Obj_Farm03:
				case ObjectType.Obj_Farm04:

				case ObjectType.Obst_Bees:
					InfoGiveResources(obj);
					break;

				case ObjectType.Obj_chest_product:
					if ((obj as ChestProduct).state != 0)
						InfoGiveResources(obj);
					else InfoGiveResources(obj);
                    break;

				// Enemies, moving platforms, railway houses and the remaining pickups also always
				// use the give preset.
				case ObjectType.kObject_Enemy_Gremlin:
				case ObjectType.kObject_Enemy_Chest:

				case ObjectType.Obj_Platform_Move:

				case ObjectType.Obj_Railwhouse01:
				case ObjectType.Obj_Railwhouse02:
				case ObjectType.Obj_Railwhouse03:

				case ObjectType.Obst_bagpipes01:
				case ObjectType.Obst_bagpipes02:

				case ObjectType.Res_bagpipes01:
				case ObjectType.Res_bagpipes02:

				case ObjectType.Obj_chestcollect:

				case ObjectType.Obst_Eagle:
					
					InfoGiveResources(obj);
					break;
			}
		}

		/// <summary>
		/// Calling this with nothing shown does nothing, and clearing the reference makes a second
		/// call harmless.
		/// </summary>
		public void HideInfoPanel()
		{
			if (currShowedPanel != null)
			{
				currShowedPanel.Hide();

				currShowedPanel = null;
			}
		}
		
		
		/// <summary>
		/// Handles three kinds of object: building places by the type they will become, farms, and
		/// destroyed lanterns. A building place whose target type has no case shows no panel.
		/// </summary>
		void InfoBuild(BaseMapObject obj)
		{
			if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				// The title key depends on the target type, while the cost and give label keys are
				// the same for every target.
				ObjectType type = (obj as BuildingArea).objToBuild;

				switch (type)
				{
					case ObjectType.Obj_House01:
						InfoPanel(obj, "game_hnt_build_area01", "game_hnt_build", "game_hnt_give");
						break;

					case ObjectType.Obj_WizardHouse01:
						InfoPanel(obj, "game_hnt_build_area02", "game_hnt_build", "game_hnt_give");
						break;

					case ObjectType.Obj_FiremanHouse01:
						InfoPanel(obj, "game_hnt_build_area03", "game_hnt_build", "game_hnt_give");
						break;

					case ObjectType.Obj_Mill01:
						InfoPanel(obj, "game_hnt_build_area04", "game_hnt_build", "game_hnt_give");
						break;

					case ObjectType.Obj_Sawmill01:
						InfoPanel(obj, "game_hnt_build_area05", "game_hnt_build", "game_hnt_give");
						break;

					case ObjectType.Obj_Quarry01:
						InfoPanel(obj, "game_hnt_build_area06", "game_hnt_build", "game_hnt_give");
						break;

					case ObjectType.Obj_Mine01:
						InfoPanel(obj, "game_hnt_build_area07", "game_hnt_build", "game_hnt_give");
						break;
					
					case ObjectType.Obj_HumoristHouse01:
						InfoPanel(obj, "game_hnt_build_area09", "game_hnt_build", "game_hnt_give");
						break;
						
					case ObjectType.Obj_WorkshopHouse01:
						InfoPanel(obj, "game_hnt_build_area08", "game_hnt_build", "game_hnt_give");
						break;
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 || obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
			{
				// Farms and lanterns take their title from the shared type-to-name lookup instead
				// of a fixed key.
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
			}
			else if(obj.ObjectType == ObjectType.kObject_Obj_Lantern01)
			{
				InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_build", "game_hnt_give");
			}
		}

		/// <summary>
		/// Upgrade preset: title from the type lookup, upgrade cost label and give label.
		/// </summary>
		void InfoUpgrade(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");
		}

		/// <summary>
		/// Give preset: title from the type lookup, need label and give label.
		/// </summary>
		void InfoGiveResources(BaseMapObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "game_hnt_give");
		}

		/// <summary>
		/// The give label is passed as an empty string. The water-lily check runs first, so an
		/// object that is both a water lily with additionalInfo_1 == 1 and a fern gets the
		/// obstacle06 title.
		/// </summary>
		void InfoNotGiveResources(BaseMapObject obj)
		{
            if (obj.IsWaterlily && obj.additionalInfo_1 == 1)
            {
                InfoPanel(obj, "game_hnt_obstacle06", "game_hnt_need", "");
            }
            else if (obj.IsFern)
            {
                InfoPanel(obj, "game_hnt_obstacle10", "game_hnt_need", "");
            }
            else 
            {
                InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_need", "");
            }
		}

		/// <summary>
		/// Fills the buffers and shows a panel. The order matters: hide the old panel, position the
		/// container, ask for the action, take its cost as the need, work out the reward by object
		/// group, and only then count the need kinds, because several branches clear resNeed.
		/// </summary>
		void InfoPanel(BaseMapObject obj, string titleLabel, string needlabel, string giveLabel)
		{
			// Hiding first keeps at most one panel visible, even when the new pick is the same
			// panel instance.
			HideInfoPanel();

			SetPosition(obj);

			// Need and, in the fallback branch, reward are both derived from this action.
			objAction = GameLogicManager.I.GetAvailableAction(obj, true);

			// Both buffers persist across calls, so without clearing the new amounts would be
			// added on top of the previous object's.
			resNeed.Clear();
			resGive.Clear();

			// Cost of the available action; the group branches below may clear it again.
			resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));

			// For a building place, the reward is that of the target building: the five house-like
			// targets report their Build reward, other targets their Work reward.
			if (obj.ObjectType == ObjectType.Obj_BuildingPlace)
			{
				if ((obj as BuildingArea).objToBuild == ObjectType.Obj_House01 ||
				    (obj as BuildingArea).objToBuild == ObjectType.Obj_FiremanHouse01 ||
				    (obj as BuildingArea).objToBuild == ObjectType.Obj_WizardHouse01 ||
				    (obj as BuildingArea).objToBuild == ObjectType.Obj_HumoristHouse01 ||
					(obj as BuildingArea).objToBuild == ObjectType.Obj_WorkshopHouse01)
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Build));
				}
				else
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward((obj as BuildingArea).objToBuild, ActionType.Act_Obj_Work));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_House01 ||
				obj.ObjectType == ObjectType.Obj_House02 ||
				obj.ObjectType == ObjectType.Obj_FiremanHouse01 ||
				obj.ObjectType == ObjectType.Obj_FiremanHouse02 ||
				obj.ObjectType == ObjectType.Obj_WizardHouse01 ||
				obj.ObjectType == ObjectType.Obj_WizardHouse02 ||
				obj.ObjectType == ObjectType.Obj_HumoristHouse01 ||
			    obj.ObjectType == ObjectType.Obj_HumoristHouse02 ||
			    obj.ObjectType == ObjectType.Obj_WorkshopHouse01 ||
				obj.ObjectType == ObjectType.Obj_WorkshopHouse02)
			{
				if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Build));
				}
				else
				{
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_House03 ||
				obj.ObjectType == ObjectType.Obj_FiremanHouse03 ||
				obj.ObjectType == ObjectType.Obj_WizardHouse03 ||
				obj.ObjectType == ObjectType.Obj_HumoristHouse03 ||
				obj.ObjectType == ObjectType.Obj_WorkshopHouse03)
			{
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
			}
			else if (obj.ObjectType == ObjectType.Obj_Mill01 ||
				obj.ObjectType == ObjectType.Obj_Mill02 ||
				obj.ObjectType == ObjectType.Obj_Sawmill01 ||
				obj.ObjectType == ObjectType.Obj_Sawmill02 ||
				obj.ObjectType == ObjectType.Obj_Quarry01 ||
				obj.ObjectType == ObjectType.Obj_Quarry02 ||
				obj.ObjectType == ObjectType.Obj_Mine01 ||
				obj.ObjectType == ObjectType.Obj_Mine02)
			{
				if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Work));
				}
				else
				{
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_Mill03 ||
				obj.ObjectType == ObjectType.Obj_Sawmill03 ||
				obj.ObjectType == ObjectType.Obj_Quarry03 ||
				obj.ObjectType == ObjectType.Obj_Mine03)
			{
				resNeed.Clear();

				if (obj.GetComponent<ProductionBuilding>().CurrentHumorist != null)
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
				}
				else
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 || obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
			{
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}
			else if (obj as Obstacle != null && (obj as Obstacle).creator != 0)
			{
				// Obstacles from an altar use the altar reward table, keyed by the obstacle's own
				// type.
				if ((obj as Obstacle).creator == ObjectType.Obj_Altar)
				{
					resGive.AddResources(ObjectsDataManager.I.GetAltarReward(obj.ObjectType));
				}
				else
				{
					// objAction is replaced only after the cost was already computed, so resNeed
					// still reflects the original action.
					objAction = ActionType.Act_Res_Product;
					if (obj.GetComponent<Obstacle>() != null)
					{
						// When the obstacle's counter is above 1 the creator's product reward is
						// added three times; at 1 or below it is added once.
						if (obj.GetComponent<Obstacle>().counter > 1)
						{
							resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
							resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
							resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
						}
						else
						{
							resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
						}
					}
					else
					{
						resGive.AddResources(ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product));
					}
				}
			}
			else
			{
				// Every other object takes its reward from GameLogicManager for the chosen action.
				resGive.AddResources(GameLogicManager.I.GetReward(objAction, obj));
			}

			// Counts how many resource kinds have a positive need, e.g. 10 food and 5 wood give 2;
			// zero amounts are skipped.
			counter = 0;

			for (i = 0; i < (int)ResourceType.Res_MaxIndex; ++i)
			{
				if (resNeed[i] > 0)
				{
					++counter;
				}
			}

			// With no cost at all the count is 0; raising it to 1 keeps the index at 0 instead of
			// -1.
			counter = Mathf.Max(counter, 1);

			// Index is count minus one, clamped to the last entry: with 3 panels, 2 kinds use
			// panels[1] and 4 kinds use panels[2].
			if (counter - 1 < panels.Length)
			{
				currShowedPanel = panels[counter - 1];

				panels[counter - 1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive);
			}
			else
			{
				currShowedPanel = panels[panels.Length - 1];

				panels[panels.Length - 1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive);
			}
		}

		/// <summary>
		/// Moves the container to the object's position plus panelOffset, keeping the container's
		/// own z. For example, an object at (10, 20, 5) with the container at z = -1 puts it at
		/// (10, 120, -1).
		/// </summary>
		void SetPosition(BaseMapObject obj)
		{
			pos = obj.transform.position;

			pos += panelOffset;

			// Keeping z means only x and y follow the object, so the container keeps its own
			// depth.
			pos.z = panelsContainer.transform.position.z;

			panelsContainer.transform.position = pos;
		}

		#endregion

		#region Show info panel funcs for CollectionSceneObject

		/// <summary>
		/// Collection-scene variant: only building types are handled, all with the upgrade preset;
		/// any other type shows nothing and leaves an open panel alone.
		/// </summary>
		public void ShowInfoPanel(CollectionSceneObject obj)
		{
			switch (obj.ObjectType)
			{
				case ObjectType.Obj_House01:
				case ObjectType.Obj_House02:

				case ObjectType.Obj_WizardHouse01:
				case ObjectType.Obj_WizardHouse02:

				case ObjectType.Obj_FiremanHouse01:
				case ObjectType.Obj_FiremanHouse02:

				case ObjectType.Obj_Mill01:
				case ObjectType.Obj_Mill02:

				case ObjectType.Obj_Sawmill01:
				case ObjectType.Obj_Sawmill02:

				case ObjectType.Obj_Quarry01:
				case ObjectType.Obj_Quarry02:

				case ObjectType.Obj_Mine01:
				case ObjectType.Obj_Mine02:
					
				case ObjectType.Obj_HumoristHouse01:
				case ObjectType.Obj_HumoristHouse02:
					
				case ObjectType.Obj_WorkshopHouse01:
				case ObjectType.Obj_WorkshopHouse02:
					
					InfoUpgrade(obj);
					break;

				case ObjectType.Obj_House03:

				case ObjectType.Obj_WizardHouse03:

				case ObjectType.Obj_FiremanHouse03:

				case ObjectType.Obj_Mill03:

				case ObjectType.Obj_Sawmill03:

				case ObjectType.Obj_Quarry03:

				case ObjectType.Obj_Mine03:

				case ObjectType.Obj_HumoristHouse03:
					
				case ObjectType.Obj_WorkshopHouse03:
					
					InfoUpgrade(obj);
					break;
			}
		}

		/// <summary>
		/// Same upgrade labels as the map-object overload, routed to the collection-scene
		/// InfoPanel.
		/// </summary>
		void InfoUpgrade(CollectionSceneObject obj)
		{
			InfoPanel(obj, GameConsts.ObjectTypeToInfoName(obj.ObjectType), "game_hnt_upgrade", "game_hnt_give");
		}

		/// <summary>
		/// Mirrors the map-object InfoPanel but covers only building and farm groups. Third-stage
		/// production always adds its Work reward once, and other types leave resGive empty.
		/// </summary>
		void InfoPanel(CollectionSceneObject obj, string titleLabel, string needlabel, string giveLabel)
		{
			HideInfoPanel();

			SetPosition(obj);

			objAction = GameLogicManager.I.GetAvailableAction(obj, true);

			resNeed.Clear();
			resGive.Clear();

			resNeed.AddResources(GameLogicManager.I.GetResourcesAmountForAction(objAction, obj));

			if (obj.ObjectType == ObjectType.Obj_House01 ||
				obj.ObjectType == ObjectType.Obj_House02 ||
				obj.ObjectType == ObjectType.Obj_FiremanHouse01 ||
				obj.ObjectType == ObjectType.Obj_FiremanHouse02 ||
				obj.ObjectType == ObjectType.Obj_WizardHouse01 ||
				obj.ObjectType == ObjectType.Obj_WizardHouse02 ||
				obj.ObjectType == ObjectType.Obj_HumoristHouse01 ||
				obj.ObjectType == ObjectType.Obj_HumoristHouse02 ||
			    obj.ObjectType == ObjectType.Obj_WorkshopHouse01 ||
			    obj.ObjectType == ObjectType.Obj_WorkshopHouse02)
			{
				if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Build));
				}
				else
				{
					// No following type in the level: cost cleared, current Build reward shown, as
					// in the map-object version.
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_House03 ||
				obj.ObjectType == ObjectType.Obj_FiremanHouse03 ||
				obj.ObjectType == ObjectType.Obj_WizardHouse03 ||
				obj.ObjectType == ObjectType.Obj_HumoristHouse03 ||
			    obj.ObjectType == ObjectType.Obj_WorkshopHouse03)
			{
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Build));
			}
			else if (obj.ObjectType == ObjectType.Obj_Mill01 ||
				obj.ObjectType == ObjectType.Obj_Mill02 ||
				obj.ObjectType == ObjectType.Obj_Sawmill01 ||
				obj.ObjectType == ObjectType.Obj_Sawmill02 ||
				obj.ObjectType == ObjectType.Obj_Quarry01 ||
				obj.ObjectType == ObjectType.Obj_Quarry02 ||
				obj.ObjectType == ObjectType.Obj_Mine01 ||
				obj.ObjectType == ObjectType.Obj_Mine02)
			{
				if (LevelDataManager.I.IsBuildingPresent(obj.ObjectType + 1))
				{
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType + 1, ActionType.Act_Obj_Work));
				}
				else
				{
					resNeed.Clear();
					resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
				}
			}
			else if (obj.ObjectType == ObjectType.Obj_Mill03 ||
				obj.ObjectType == ObjectType.Obj_Sawmill03 ||
				obj.ObjectType == ObjectType.Obj_Quarry03 ||
				obj.ObjectType == ObjectType.Obj_Mine03)
			{
				resNeed.Clear();
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}
			else if (obj.ObjectType == ObjectType.Obj_Farm01 || obj.ObjectType == ObjectType.Obj_Farm02 || obj.ObjectType == ObjectType.Obj_Farm03 || obj.ObjectType == ObjectType.Obj_Farm04)
			{
				resGive.AddResources(ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Obj_Work));
			}

			// Same need-kind count as the map-object version.
			counter = 0;

			for (i = 0; i < (int)ResourceType.Res_MaxIndex; ++i)
			{
				if (resNeed[i] > 0)
				{
					++counter;
				}
			}

			counter = Mathf.Max(counter, 1);

			// Unlike the map-object version, the index is not clamped, so panels must have an
			// entry for every count of needed kinds that can occur here.
			currShowedPanel = panels[counter - 1];

			panels[counter - 1].Show(titleLabel, needlabel, giveLabel, resNeed, resGive);
		}

		/// <summary>
		/// Same placement rule as the map-object SetPosition: object position plus panelOffset,
		/// with the container's z kept.
		/// </summary>
		void SetPosition(CollectionSceneObject obj)
		{
			pos = obj.transform.position;

			pos += panelOffset;

			pos.z = panelsContainer.transform.position.z;

			panelsContainer.transform.position = pos;
		}

		#endregion
	}
}
