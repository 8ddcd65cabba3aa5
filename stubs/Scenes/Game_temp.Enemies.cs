// Stands in for the Game_temp scene file's enemies: the gremlin and chest prefabs, the boost items and the tutorials of levels 07, 08, 09, 12, 14 and 19.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static partial class Game_temp
	{
		/// <summary>
		/// The sprites of the boost items: a picture for each boost, its fill, its glow while it
		/// works and the line that rises as it cools down.
		/// </summary>
		private static readonly string[] BoostSprites =
		{
			"boost_movementspeed", "boost_workspeed", "boost_freezetime", "boost_fill", "boost_active", "boost_cooldown_line",
		};

		/// <summary>
		/// Where each level's tutorial puts its buttons: the boosts' row at the bottom of the screen,
		/// in front of the UI blocker, so a tutorial that blocks the map still lets the boosts be
		/// clicked.
		/// </summary>
		private static readonly Vector3 BoostsPosition = new Vector3(-600, -500, -20);

		static partial void BuildEnemies(ObjectsManager objects, TutorialsManager tutorials, tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons)
		{
			objects.prefab_gremlin = Enemy<Gremlin>("Gremlin", atlas);
			objects.prefab_chest = Enemy<Chest>("Chest", atlas);

			AddTutorial(tutorials, 7, Tutorial07());
			AddTutorial(tutorials, 8, Tutorial08());
			AddTutorial(tutorials, 9, Tutorial09());
			AddTutorial(tutorials, 12, Tutorial12());
			AddTutorial(tutorials, 14, TutorialBoost<TutorialImplementation14>(14, "tutorial_txt_work_boost", BoostsManager.BoostType.WorkSpeed));
			AddTutorial(tutorials, 19, TutorialBoost<TutorialImplementation19>(19, "tutorial_txt_freeze_boost", BoostsManager.BoostType.FreezeTime));
		}

		/// <summary>
		/// An enemy: its model, turned to face its way, with its shadow and animator, and the item
		/// and collider that take the clicks sending workers against it.
		/// </summary>
		private static GameObject Enemy<T>(string name, tk2dSpriteCollectionData atlas) where T : Gremlin
		{
			GameObject go = EngineLoop.Prefab(name);
			T enemy = go.AddComponent<T>();
			enemy.objectsAtlas = atlas;
			enemy.uiItem = go.AddComponent<tk2dUIItem>();
			go.AddComponent<BoxCollider>().size = new Vector3(120, 120, 0);
			enemy.modelTransfrom = Obj("Model", go.transform).transform;
			enemy.animator = enemy.modelTransfrom.gameObject.AddComponent<Animator>();
			enemy.modelShadow = Obj("Shadow", go.transform);
			return go;
		}

		/// <summary>
		/// A boost's item, completed as UIBoostItem reads it: its picture and fill (shown while it
		/// is not working), its glow and the work time left (while it works), the cooldown line
		/// (while it cools down), and a collider to take the clicks.
		/// </summary>
		private static UIBoostItem BoostItem(UIBoostItem item, int index)
		{
			Transform t = item.transform;
			t.parent.localPosition = BoostsPosition;
			t.localPosition = new Vector3(150 * index, 0, 0);
			tk2dSpriteCollectionData boosts = Atlas("BoostsAtlas", BoostSprites);
			item.sprite_background = NamedSprite("Background", t, boosts, "boost_" + item.boostType.ToString().ToLower()).GetComponent<tk2dSprite>();
			item.sprite_foreground = Obj<tk2dFilledSprite>("Foreground", t);
			item.sprite_foreground.SetSprite(boosts, "boost_fill");
			item.sprite_active = NamedSprite("Active", t, boosts, "boost_active").GetComponent<tk2dSprite>();
			item.sprite_coolDownLine = NamedSprite("CoolDownLine", t, boosts, "boost_cooldown_line").GetComponent<tk2dSprite>();
			item.workTimeProgressBar = Obj<tk2dUIProgressBar>("WorkTime", t);
			item.gameObject.AddComponent<BoxCollider>().size = new Vector3(120, 120, 0);
			return Fill(item);
		}

		// ---- the tutorials ----

		/// <summary>
		/// A tutorial's prefab with its stages in order.
		/// </summary>
		private static T Tutorial<T>(int level) where T : TutorialImplementation
		{
			return EngineLoop.Prefab("Tutorial" + level.ToString("00")).AddComponent<T>();
		}

		/// <summary>
		/// Level 07: use the movement boost (ready at once), then send a worker to the stone through
		/// the button over it.
		/// </summary>
		private static GameObject Tutorial07()
		{
			TutorialImplementation07 tutorial = Tutorial<TutorialImplementation07>(7);
			Stage(tutorial, "tutorial_txt_speed_boost", "UseBoost");
			Transform stone = Stage(tutorial, "tutorial_txt_speed_stone", "RemoveStone");
			TutorialButton("StoneButton", stone, tutorial, "OnTutorialButton_Clicked", new Vector3(200, 0, -10));
			return tutorial.gameObject;
		}

		/// <summary>
		/// Level 08: a gremlin is coming (ok), then the arrow follows it while the hint says how to
		/// send a druid against it (ok).
		/// </summary>
		private static GameObject Tutorial08()
		{
			TutorialImplementation08 tutorial = Tutorial<TutorialImplementation08>(8);
			Transform warning = Stage(tutorial, "tutorial_txt_gremlin_coming", "GremlinComing");
			Button("OkButton", warning, tutorial, "OnMarketOkButton_Clicked", "common_btn_ok").transform.localPosition = new Vector3(0, 0, -10);
			Transform gremlin = Stage(tutorial, null, "Gremlin");
			Set(tutorial, "Label_PC", Label("LabelPC", gremlin, "tutorial_txt_gremlin_pc").gameObject);
			Set(tutorial, "Label_Mobile", Label("LabelMobile", gremlin, "tutorial_txt_gremlin_mobile").gameObject);
			Set(tutorial, "arrowGremlin", Obj<tk2dSprite>("Arrow", gremlin).transform);
			Button("OkButton", gremlin, tutorial, "OnMarketOkButton_Clicked", "common_btn_ok").transform.localPosition = new Vector3(0, -300, -10);
			return tutorial.gameObject;
		}

		/// <summary>
		/// Level 09: queue three food piles through the buttons over them, take the last order back,
		/// then the hint and the arrow over the gremlin when it comes.
		/// </summary>
		private static GameObject Tutorial09()
		{
			TutorialImplementation09 tutorial = Tutorial<TutorialImplementation09>(9);
			Transform queue = Stage(tutorial, "tutorial_txt_queue", "QueueActions");
			for (int i = 0; i < 3; i++)
				TutorialButton("FoodButton" + (i + 1), queue, tutorial, "OnActionQueueButton_Clicked", new Vector3(200 * (i + 1), 0, -10));
			Transform dequeue = Stage(tutorial, "tutorial_txt_dequeue", "DequeueAction");
			TutorialButton("FoodButton3", dequeue, tutorial, "OnActionDequeuButton_Clicked", new Vector3(600, 0, -10));
			tutorial.tutBody01 = Stage(tutorial, "tutorial_txt_gremlin_wizard", "Gremlin");
			tutorial.arrow01 = Obj<tk2dSprite>("Arrow", tutorial.tutBody01).transform;
			tutorial.arrow01.gameObject.SetActive(false);
			return tutorial.gameObject;
		}

		/// <summary>
		/// Level 12: use the boost that is ready first (ok), then click the gremlin through the tip
		/// over the place it waits at, then ok.
		/// </summary>
		private static GameObject Tutorial12()
		{
			TutorialImplementation12 tutorial = Tutorial<TutorialImplementation12>(12);
			Transform boost = Stage(tutorial, "tutorial_txt_boost_ready", "UseBoost");
			Button("OkButton", boost, tutorial, "OnActionOKButton_Clicked", "common_btn_ok").transform.localPosition = new Vector3(0, 0, -10);
			Transform used = Stage(tutorial, "tutorial_txt_boost_used", "BoostUsed");
			Button("OkButton", used, tutorial, "OnActionOKButton_Clicked", "common_btn_ok").transform.localPosition = new Vector3(0, 0, -10);
			Transform tip = Stage(tutorial, "tutorial_txt_gremlin_tip", "Tip");
			TutorialButton("TipButton", tip, tutorial, "OnTip_clicked", new Vector3(0, 800, -10));
			Set(tutorial, "tip", tip);
			Set(tutorial, "arrow", Obj<tk2dSprite>("Arrow", tip).transform);
			Transform sent = Stage(tutorial, "tutorial_txt_gremlin_sent", "DruidSent");
			Button("OkButton", sent, tutorial, "OnActionOKButton_Clicked", "common_btn_ok").transform.localPosition = new Vector3(0, 0, -10);
			return tutorial.gameObject;
		}

		/// <summary>
		/// Levels 14 and 19: when the boost is ready, use it (the boosts lie in front of the
		/// blocker); when the gremlin is gone, ok.
		/// </summary>
		private static GameObject TutorialBoost<T>(int level, string hintId, BoostsManager.BoostType type) where T : TutorialImplementation
		{
			T tutorial = Tutorial<T>(level);
			Stage(tutorial, hintId, "UseBoost");
			Transform done = Stage(tutorial, "tutorial_txt_gremlin_gone", "GremlinGone");
			Button("OkButton", done, tutorial, "OnActionOKButton_Clicked", "common_btn_ok").transform.localPosition = new Vector3(0, 0, -10);
			return tutorial.gameObject;
		}
	}
}
