// Stands in for the Game_temp scene file's tutorials: the prefabs of tutorials 01 to 04 and the partial UI blockers they switch.
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static partial class Game_temp
	{
		/// <summary>
		/// The groups of partial blockers under UIBlockers (as the tutorials switch them by
		/// UIBlockers.GetChild(group).GetChild(k)), and a tutorial prefab for each of levels 1 to 4.
		/// </summary>
		static partial void BuildTutorials(TutorialsManager tutorials)
		{
			Transform blockers = tutorials.UIBlockers;
			int[] groups = { 3, 2, 2, 1 };
			for (int g = 0; g < groups.Length; g++)
			{
				Transform group = Obj("Group" + (g + 1), blockers).transform;
				for (int k = 0; k < groups[g]; k++)
					Blocker("Blocker" + (k + 1), group, g == 0 && k == 1);
			}
			AddTutorial(tutorials, 1, BuildTutorial01());
			AddTutorial(tutorials, 2, BuildTutorial02());
			AddTutorial(tutorials, 3, BuildTutorial03());
			AddTutorial(tutorials, 4, BuildTutorial04());
		}

		/// <summary>
		/// A blocker over the map, between the map and the tutorials' buttons; the narrow one
		/// leaves the map's right-hand column free.
		/// </summary>
		private static void Blocker(string name, Transform group, bool narrow)
		{
			GameObject blocker = Obj(name, group);
			blocker.transform.localPosition = new Vector3(narrow ? -200 : 0, 0, -5);
			blocker.AddComponent<BoxCollider>().size = new Vector3(narrow ? 1800 : 2400, 1400, 0);
			blocker.SetActive(false);
		}

		/// <summary>
		/// Where the level file puts its object n (ten to a row, from the top left), where a
		/// tutorial's button over that object lies.
		/// </summary>
		private static Vector3 Spot(int n)
		{
			return new Vector3(-900 + 200 * ((n - 1) % 10), 400 - 200 * ((n - 1) / 10), 0);
		}

		/// <summary>
		/// A tutorial stage: an inactive child of the tutorial (named after its place in the
		/// tutorial unless a name is given) showing its hint, if it has one.
		/// </summary>
		private static Transform Stage(Component tutorial, string hintId, string name = null)
		{
			Transform stage = Obj(name ?? "Stage" + (tutorial.transform.childCount + 1), tutorial.transform).transform;
			if (hintId != null)
				Label("Hint", stage, hintId);
			stage.gameObject.SetActive(false);
			return stage;
		}

		/// <summary>
		/// A tutorial's button at that place in the tutorial, with the collider a click reaches,
		/// sending the handler to the tutorial.
		/// </summary>
		private static tk2dUIItem TutorialButton(string name, Transform stage, Component tutorial, string handler, Vector3 position, string captionId = null)
		{
			tk2dUIItem button = Button(name, stage, tutorial, handler, captionId);
			button.transform.localPosition = position;
			button.gameObject.AddComponent<BoxCollider>().size = new Vector3(120, 120, 0);
			return button;
		}

		/// <summary>
		/// A tutorial button over the map object n (or an OK below the hint for 0), in front of
		/// the blockers.
		/// </summary>
		private static tk2dUIItem StageButton(string name, Transform stage, Component tutorial, string handler, int n = 0)
		{
			return n == 0 ? TutorialButton(name, stage, tutorial, handler, new Vector3(0, -500, 0), "common_btn_ok") : TutorialButton(name, stage, tutorial, handler, Spot(n));
		}

		/// <summary>
		/// An arrow of a stage, pointing at what its hint tells of.
		/// </summary>
		private static GameObject Arrow(string name, Transform stage)
		{
			return Obj<tk2dSprite>(name, stage).gameObject;
		}

		/// <summary>
		/// Level 1: gather the food (object 6), clear the logs (39), see the resources at the top,
		/// try the road the stones close (to object 20), build the mill on the building place
		/// (25), wait for its food and take it.
		/// </summary>
		private static GameObject BuildTutorial01()
		{
			TutorialImplementation01 t = EngineLoop.Prefab("TutorialImplementation01").AddComponent<TutorialImplementation01>();
			StageButton("FoodButton", Stage(t, "tut01_hnt_food"), t, "OnResource1Button_Clicked", 6);
			Stage(t, "tut01_hnt_food_home");
			StageButton("LogsButton", Stage(t, "tut01_hnt_logs"), t, "OnRemoveObstacle_Clicked", 39);
			Transform resources = Stage(t, "tut01_hnt_resources");
			Set(t, "arrowTopPanel", Arrow("ArrowTopPanel", resources));
			StageButton("OkButton", resources, t, "CloseTutorial");
			StageButton("OkButton", Stage(t, "tut01_hnt_no_way"), t, "OnFarmOk_Clicked");
			Stage(t, "tut01_hnt_way");
			StageButton("MillButton", Stage(t, "tut01_hnt_mill"), t, "OnRepairFarm_Clicked", 25);
			StageButton("OkButton", Stage(t, "tut01_hnt_mill_wait"), t, "OnFarmWaitForFood_Clicked");
			StageButton("ProductButton", Stage(t, "tut01_hnt_mill_food"), t, "OnResource2Button_Clicked", 25);
			StageButton("OkButton", Stage(t, "tut01_hnt_finish"), t, "OnFarmOk_Clicked");
			return t.gameObject;
		}

		/// <summary>
		/// Level 2: clear the stones (object 12) and gather food and stone, then build the quarry
		/// on the building place (7).
		/// </summary>
		private static GameObject BuildTutorial02()
		{
			TutorialImplementation02 t = EngineLoop.Prefab("TutorialImplementation02").AddComponent<TutorialImplementation02>();
			StageButton("StonesButton", Stage(t, "tut02_hnt_stones"), t, "HandleButtonAndHide", 12);
			StageButton("OkButton", Stage(t, "tut02_hnt_enough"), t, "CloseStage2forButton");
			StageButton("PlaceButton", Stage(t, "tut02_hnt_quarry"), t, "OnBuildingArea_Clicked", 7);
			return t.gameObject;
		}

		/// <summary>
		/// Level 3: the time bar, gathering food, wood and stone (objects 43, 44, 45), two jobs
		/// queued at once (the food 42 and the logs 34), then the wood (41) left to the player.
		/// </summary>
		private static GameObject BuildTutorial03()
		{
			TutorialImplementation03 t = EngineLoop.Prefab("TutorialImplementation03").AddComponent<TutorialImplementation03>();
			Transform timer = Stage(t, "tut03_hnt_timer");
			Set(t, "arrowTimer", Arrow("ArrowTimer", timer));
			Transform bar = Stage(t, "tut03_hnt_time_bar");
			t.arrowTut01 = Arrow("ArrowTimeBar", bar).transform;
			StageButton("OkButton", bar, t, "Stage2");
			Set(t, "resBtn1", StageButton("FoodButton", Stage(t, "tut03_hnt_food"), t, "OnActionButton_Clicked", 43));
			Set(t, "resBtn2", StageButton("WoodButton", Stage(t, "tut03_hnt_wood"), t, "OnActionRes2Button_Clicked", 44));
			Set(t, "resBtn3", StageButton("StoneButton", Stage(t, "tut03_hnt_stone"), t, "OnActionRes1Button_Clicked", 45));
			StageButton("OkButton", Stage(t, "tut03_hnt_queue"), t, "OnCancelTaskResButton_Clicked");
			Set(t, "resBtn4", StageButton("WoodButton", Stage(t, "tut03_hnt_wood_self"), t, "OnActionPavilionButton_Clicked", 41));
			return t.gameObject;
		}

		/// <summary>
		/// Level 4: gather wood and stone (objects 2 and 4), upgrade the house (3) for a second
		/// worker, and send both to the stones (20) and the logs (21).
		/// </summary>
		private static GameObject BuildTutorial04()
		{
			TutorialImplementation04 t = EngineLoop.Prefab("TutorialImplementation04").AddComponent<TutorialImplementation04>();
			Transform gather = Stage(t, "tut04_hnt_gather");
			StageButton("WoodButton", gather, t, "OnActionResButton_Clicked", 2);
			StageButton("StoneButton", gather, t, "OnActionResButton_Clicked", 4);
			StageButton("HouseButton", Stage(t, "tut04_hnt_house"), t, "OnActionHouse_Clicked", 3);
			Transform obstacles = Stage(t, "tut04_hnt_two_workers");
			StageButton("LogsButton", obstacles, t, "OnActionRes1Button_Clicked", 21);
			StageButton("StonesButton", obstacles, t, "OnActionRes2Button_Clicked", 20);
			StageButton("OkButton", Stage(t, "tut04_hnt_finish"), t, "CloseTutorial");
			return t.gameObject;
		}
	}
}
