// Stands in for the Game_temp scene file: the level's managers, the map objects' prefabs, the game panel and the game's windows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.MainMenu;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static partial class Game_temp
	{
		/// <summary>
		/// The sprites that the map objects' scripts set by name: obstacles and resources (their
		/// type in lower case; a swamp bridged, a pit filled), the quest resources a worker carries,
		/// the building place and the building areas' symbols; and those the buildings show.
		/// </summary>
		private static readonly string[] ObjectSprites =
		{
			"obst_stone01", "obst_stone02", "obst_stone03", "obst_wood01", "obst_wood02", "obst_wood03",
			"obst_swamp01", "obst_swamp02", "obst_swamp03", "obst_swamp01_bridge", "obst_swamp02_bridge", "obst_swamp03_bridge",
			"obst_pit01", "obst_pit02", "obst_pit03", "obst_pit01_engulf", "obst_pit02_engulf", "obst_pit03_engulf",
			"obst_food01", "obst_food02", "obst_food03", "obst_gem01", "obst_gem02", "obst_gem03",
			"obst_coil", "obst_barrel", "obst_cart", "obst_scrapmetal", "obst_electro", "obst_metalcoil",
			"res_food", "res_wood", "res_stone", "res_gem", "res_empty", "building_place01", "hall",
			"res_coil", "res_barrel", "res_cart", "res_scrapmetal", "res_metalcoil",
			"mill01", "mill02", "mill03", "sawmill01", "sawmill02", "sawmill03",
			"quarry01", "quarry02", "quarry03", "mine01", "mine02", "mine03",
			"symbol_stone_1", "symbol_eat_1", "symbol_builder_1", "symbol_cristall_1", "symbol_mage_1",
			"symbol_firefighter_1", "symbol_wood_1", "symbol_workshop_1",
		};

		/// <summary>
		/// The resource and worker icons that GameIconView sets.
		/// </summary>
		private static readonly string[] IconSprites =
		{
			"resurses_food_1", "resurses_wood_1", "resurses_stone_1", "resurses_coal_1", "ico_head_builder", "ico_head_agent",
			"ico_head_engener", "ico_head_humorist", "resurses_coil_1", "resurses_barrel_1", "resurses_cart_1",
			"resurses_scrapmetal_1", "resurses_powerhouse_1", "resurses_metalcoil_1",
		};

		/// <summary>
		/// A worker house's sprites by id, as House shows a level with its workers out (busy) or
		/// at home (free).
		/// </summary>
		private static readonly string[] HouseSprites =
		{
			"house02_busy", "house01_busy", "house02_free", "house01_free", "house03_busy", "house03_free",
		};

		/// <summary>
		/// The task slots a level has, as TaskManager holds them.
		/// </summary>
		private static int taskCount;

		public static void Build()
		{
			Transform camera = MainCamera();

			// The managers, in the order their Start runs: the config, then the level, then the
			// windows that show it.
			Obj<ObjectsDataManager>("ObjectsDataManager");
			Obj<LevelDataManager>("LevelDataManager");
			taskCount = Obj<TaskManager>("TaskManager").taskType.Length;
			Obj<ScheduleHelper>("ScheduleHelper");
			Obj<PathGraph>("PathGraph");
			Obj<PathesUtility>("PathesUtility");
			Obj<ActionsQueueManager>("ActionsQueueManager");
			Obj<EnemyManager>("EnemyManager");
			Obj<BoostsManager>("BoostsManager");
			Set(Obj<AnimationsLibsManager>("AnimationsLibsManager"), "animationLibs", new AnimationsLibsManager.ObjectAnimationLib[0]);
			Obj<ObjectsHighlighter>("ObjectsHighlighter").HighlightingAtlas = Atlas("HighlightingAtlas");
			BuildHexGrid();
			BuildEnvironment();
			tk2dSpriteCollectionData icons = Atlas("IconsAtlas", IconSprites);
			tk2dSpriteCollectionData atlas = Atlas("ObjectsAtlas", ObjectSprites);
			BuildEffects(icons, atlas);
			ObjectsManager objects = BuildObjects(atlas, icons);
			Obj<GameLogicManager>("GameLogicManager").objectsManager = objects;

			BuildGui(camera, objects, icons);
		}

		private static void BuildHexGrid()
		{
			HexGrid grid = Obj<HexGrid>("HexGrid");
			HexCell cell = EngineLoop.Prefab("HexCell").AddComponent<HexCell>();
			tk2dSprite tile = cell.gameObject.AddComponent<tk2dSprite>();
			tile.Collection = Atlas("TilesAtlas", TileSprites().ToArray());
			Set(cell, "spriteTile", tile);
			Set(grid, "cellPrefab", cell);
		}

		/// <summary>
		/// The tiles HexCell names: each kind of ground with the six 0/1 digits of the neighbours
		/// that differ from it, and the second sprite of the indices that have two.
		/// </summary>
		private static IEnumerable<string> TileSprites()
		{
			string[] kinds = { "road", "water", "ground", "limestone", "grbase", "grsnow", "riverbase", "riverfrozen", "rdbase", "rdfrozen" };
			IEnumerable<string> indices = Enumerable.Range(0, 64).Select(bits => System.Convert.ToString(bits, 2).PadLeft(6, '0'));
			IEnumerable<string> seconds = HexCellTileIndex.IndicesWithMultipleSprites.Select(i => i.ToString("D6") + "_2");
			return kinds.SelectMany(kind => indices.Concat(seconds).Select(index => kind + index));
		}

		private static void BuildEnvironment()
		{
			EnvironmentManager env = Obj<EnvironmentManager>("EnvironmentManager");
			GameObject prefab = EngineLoop.Prefab("EnvObject");
			AnimatedEnvObject obj = prefab.AddComponent<AnimatedEnvObject>();
			obj.spriteEnvObject = prefab.AddComponent<tk2dSprite>();
			obj.objectsEnvAtlas = Atlas("EnvironmentAtlas", System.Enum.GetNames(typeof(EnvironmentType)).Select(n => n.Replace("Env_", "")).ToArray());
			env.baseEnvObjectPrefab = prefab;
			env.AnimatedEnvironmentObjects = new List<GameObject>();
		}

		/// <summary>
		/// The effect prefabs in EffectType order, each a blank particle system or clip that plays
		/// for its length.
		/// </summary>
		private static void BuildEffects(tk2dSpriteCollectionData icons, tk2dSpriteCollectionData atlas)
		{
			EffectManager effects = Obj<EffectManager>("EffectManager");
			effects.effectFinishLevel = Effect<EffectFinishLevel>("EffectFinishLevel", icons, atlas);
			effects.effectBuildingEnd = Effect<EffectDefault>("EffectBuildingEnd", icons, atlas);
			effects.effectBuildingLevelUp = Effect<EffectBuildingLevelUp>("EffectBuildingLevelUp", icons, atlas);
			effects.effectBuildingLoop = Effect<EffectDefault>("EffectBuildingLoop", icons, atlas);
			effects.effectStoneDestruction = Effect<EffectDefault>("EffectStoneDestruction", icons, atlas);
			effects.effectWoodDestruction = Effect<EffectDefault>("EffectWoodDestruction", icons, atlas);
			effects.effectWorkSpark = Effect<EffectDefault>("EffectWorkSpark", icons, atlas);
			effects.effectFallDownResource = Effect<EffectResource>("EffectFallDownResource", icons, atlas);
			effects.effectFlyUpResurces = Effect<EffectResource>("EffectFlyUpResources", icons, atlas);
			effects.effectResourceGroup = Effect<EffectResourcesGroup>("EffectResourceGroup", icons, atlas);
			effects.effectFarmGrow = Effect<EffectDefault>("EffectFarmGrow", icons, atlas);
			effects.effectItemFly = Effect<EffectItemFly>("EffectItemFly", icons, atlas);
			effects.effectSeed = Effect<EffectSeed>("EffectSeed", icons, atlas);
			effects.effectCommonMagic = Effect<EffectDefault>("EffectCommonMagic", icons, atlas);
			effects.effectBoostAvailable = Effect<EffectDefault>("EffectBoostAvailable", icons, atlas);
			effects.effectButterflies = Effect<EffectDefault>("EffectButterflies", icons, atlas);
		}

		private static GameObject Effect<T>(string name, tk2dSpriteCollectionData icons, tk2dSpriteCollectionData atlas) where T : EffectBase
		{
			T effect = EngineLoop.Prefab(name).AddComponent<T>();
			foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
				if (f.FieldType == typeof(ParticleSystem[]))
					f.SetValue(effect, new[] { Obj<ParticleSystem>("Particles", effect.transform) });
				else if (f.FieldType == typeof(Animation[]))
					f.SetValue(effect, new Animation[0]);
			if (effect is EffectResource resource)
			{
				resource.icon = Icon("Icon", effect.transform, icons);
				resource.value = Label("Value", effect.transform);
			}
			else if (effect is EffectItemFly fly)
			{
				// The item that flies is shown as the obstacle of its type.
				fly.obstacle = Obj<Obstacle>("Item", effect.transform);
				fly.obstacle.objectsAtlas = atlas;
				fly.obstacle.spriteObject = fly.obstacle.gameObject.AddComponent<tk2dSprite>();
				fly.obstacle.workPoints = new List<WorkPoint>();
				Fill(fly.obstacle);
			}
			return Fill(effect).gameObject;
		}

		// ---- the map objects ----

		private static ObjectsManager BuildObjects(tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons)
		{
			ObjectsManager objects = Obj<ObjectsManager>("ObjectsManager");
			objects.firemans = new List<Fireman>();
			objects.hallsList = new List<BaseMapObject>();
			objects.questresurce = new List<Obstacle>();

			objects.prefab_worker = BuildWorker(atlas);
			objects.prefab_hall = BuildHall(atlas, icons);
			objects.prefabs_houses = Levels(l => BuildHouse("House0" + l, l, atlas));
			objects.prefabs_mills = Levels(l => BuildProduction("Mill_0" + l, l, atlas, ResourceType.Res_Food));
			objects.prefabs_sawmills = Levels(l => BuildProduction("Sawmill_0" + l, l, atlas, ResourceType.Res_Wood));
			objects.prefabs_quarries = Levels(l => BuildProduction("Quarry_0" + l, l, atlas, ResourceType.Res_Stone));
			objects.prefabs_mines = Levels(l => BuildProduction("Mine_0" + l, l, atlas, ResourceType.Res_Gem));
			objects.prefab_obstacle = BuildObstacle(atlas);
			// A bridge's sprites, broken and mended, for each side.
			AddSprites(atlas, Enumerable.Range(1, 8).SelectMany(n => new[] { "_left", "_right" }
				.SelectMany(side => new[] { "obst_bridge0" + n + side, "obst_bridge0" + n + side + "_broken" })));
			BuildingArea area = MapObject<BuildingArea>("BuildingArea", atlas, 1);
			area.icon = Obj<tk2dSprite>("Icon", area.transform);
			area.icon.Collection = atlas;
			objects.prefab_buildingArea = area.gameObject;

			// The tutorials' manager is the objects manager's first child, before the level's objects.
			TutorialsManager tutorials = Obj<TutorialsManager>("TutorialsManager", objects.transform);
			tutorials.ObjectManager = objects.transform;
			Set(tutorials, "implementationsPrefabsDescriptions", new TutorialsManager.ImplementationPrefabDescription[0]);
			BuildSpecialObjects(objects, tutorials, atlas, icons);
			BuildCreatures(objects, tutorials, atlas, icons);
			BuildEnemies(objects, tutorials, atlas, icons);
			return objects;
		}

		private static List<GameObject> Levels(System.Func<int, GameObject> build)
		{
			return Enumerable.Range(1, 3).Select(build).ToList();
		}

		/// <summary>
		/// A map object's prefab: its sprite from the atlas, the item that takes its clicks and
		/// hovers, its collider, and work points around it where the workers stand (as many as
		/// the workers that may come at once, those of a house returning home too).
		/// </summary>
		private static T MapObject<T>(string name, tk2dSpriteCollectionData atlas, int workPoints) where T : BaseMapObject
		{
			GameObject go = EngineLoop.Prefab(name);
			T obj = go.AddComponent<T>();
			obj.objectsAtlas = atlas;
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			sprite.Collection = atlas;
			obj.spriteObject = sprite;
			obj.uiItem = go.AddComponent<tk2dUIItem>();
			go.AddComponent<BoxCollider>().size = new Vector3(120, 120, 0);
			obj.workPoints = new List<WorkPoint>();
			for (int i = 0; i < workPoints; i++)
				obj.workPoints.Add(new WorkPoint { visualPoint = Obj("WorkPoint" + (i + 1), go.transform, -40 + 40 * i, -40).transform });
			return obj;
		}

		/// <summary>
		/// A building's work animation: no parts, it stops when the work does.
		/// </summary>
		private static BuildingAnimation WorkAnimation(Transform parent)
		{
			BuildingAnimation anim = Obj<BuildingAnimation>("WorkAnim", parent);
			anim.objectsToEnable = new List<Object>();
			anim.objectsToDisable = new List<Object>();
			anim.objectsToEnableAfterRepeat = new List<Object>();
			anim.cycleParts = new List<BuildingAnimationCyclePart>();
			anim.repeatCount = 1;
			return anim;
		}

		private static GameObject BuildHouse(string name, int level, tk2dSpriteCollectionData atlas)
		{
			House house = MapObject<House>(name, atlas, level);
			((tk2dSprite)house.spriteObject).Collection = Atlas("HouseAtlas", HouseSprites);
			house.objectsAtlas = house.spriteObject.Collection;
			house.level = level;
			house.maxLevel = 3;
			house.workAnim = WorkAnimation(house.transform);
			house.iconUnit = Enumerable.Range(1, level).Select(i => (tk2dBaseSprite)Obj<tk2dSprite>("UnitIcon" + i, house.transform)).ToArray();
			return house.gameObject;
		}

		private static GameObject BuildProduction(string name, int level, tk2dSpriteCollectionData atlas, ResourceType product)
		{
			ProductionBuilding building = MapObject<ProductionBuilding>(name, atlas, 2);
			building.spriteObject.SetSprite(name.Replace("_", "").ToLower());
			building.level = level;
			building.maxLevel = 3;
			building.product_type = product;
			building.workAnim = WorkAnimation(building.transform);
			return Fill(building).gameObject;
		}

		private static GameObject BuildObstacle(tk2dSpriteCollectionData atlas)
		{
			Obstacle obstacle = MapObject<Obstacle>("Obstacle", atlas, 2);
			obstacle.workAnim = WorkAnimation(obstacle.transform);
			return Fill(obstacle).gameObject;
		}

		private static GameObject BuildHall(tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons)
		{
			Hall hall = MapObject<Hall>("Hall", atlas, 1);
			hall.spriteObject.SetSprite("hall");
			hall.level = 1;
			hall.maxLevel = 1;
			hall.workAnim = WorkAnimation(hall.transform);
			hall.tradePanel = Obj("TradePanel", hall.transform, 0, 120);
			Transform panel = hall.tradePanel.transform;
			hall.lbl_title = Label("Title", panel);
			hall.icon_from = Icon("IconFrom", panel, icons);
			hall.lbl_from = Label("From", panel);
			hall.icon_to = Icon("IconTo", panel, icons);
			hall.lbl_to = Label("To", panel);
			hall.tradePanel.SetActive(false);
			hall.lights = new List<GameObject>();
			hall.enoughColor = Color.white;
			hall.notEnoughColor = new Color(1, 0, 0);
			return hall.gameObject;
		}

		private static GameIconView Icon(string name, Transform parent, tk2dSpriteCollectionData icons)
		{
			GameIconView icon = Obj<GameIconView>(name, parent);
			icon.iconSprite = icon.GetComponent<tk2dSprite>();
			icon.iconsAtlas = icons;
			return icon;
		}

		/// <summary>
		/// The worker: its model, turned to face its way, with its tools, shadow and animator, the
		/// icon of what it carries, the trail of the speed boost and the list of quest resources it
		/// still has to deliver (empty, as Unity serializes it). A worker takes no clicks.
		/// </summary>
		private static GameObject BuildWorker(tk2dSpriteCollectionData atlas)
		{
			GameObject go = EngineLoop.Prefab("Worker");
			Worker worker = go.AddComponent<Worker>();
			worker.modelTransfrom = Obj("Model", go.transform).transform;
			worker.animator = worker.modelTransfrom.gameObject.AddComponent<Animator>();
			worker.effect_speedBoost = Obj<TrailRenderer>("SpeedBoost", go.transform).gameObject;
			foreach (string tool in new[] { "pick", "hammer", "axe", "bag", "kirka" })
				Set(worker, tool, Obj(tool, go.transform));
			// The icon is the eighth child, the one the worker hides as it hands a quest resource in.
			worker.ico_res = Obj<tk2dSprite>("ResourceIcon", go.transform);
			worker.ico_res.Collection = atlas;
			worker.questResourceList = new List<string>();
			Fill(worker).uiItem.enabled = false;
			return go;
		}

		// ---- the GUI ----

		/// <summary>
		/// The GUI under the UI camera, as the tutorials reach it: the camera's fourth child is the
		/// GUI, whose top panel holds the timer first and the tutorials' arrow to it sixth. The
		/// tutorials' manager is the first child of the objects' manager, whose other children
		/// are the level's objects in the order of the level file.
		/// </summary>
		private static void BuildGui(Transform camera, ObjectsManager objects, tk2dSpriteCollectionData icons)
		{
			camera.gameObject.AddComponent<tk2dUICamera>();
			objects.AnchorLine = Obj("AnchorLine", camera, 0, 600).transform;
			// The blocker lies between the map and the tutorials' buttons.
			GameObject blocker = Obj("UIBlocker", camera);
			blocker.transform.localPosition = new Vector3(0, 0, -5);
			blocker.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 0);
			blocker.SetActive(false);
			Transform blockers = Obj("UIBlockers", camera).transform;
			GameGUIManager gui = Obj<GameGUIManager>("GameGUI", camera);
			Transform root = gui.transform;
			Set(gui, "uiBlocker", blocker);

			// The timer is on from the start, so that it is the scene's TimerPanel that the
			// trophies ask whether the level runs when the houses bring their workers; the rest
			// of the game panel shows when the start panel closes.
			Transform top = Obj("TopPanel", root).transform;
			BuildTimerPanel(top);
			GameObject panel = Obj("GamePanel", top);
			BuildTasksPanel(panel.transform);
			ResourcesHavePanel have = Obj<ResourcesHavePanel>("ResourcesHavePanel", panel.transform);
			have.valueFood = Label("Food", have.transform);
			have.valueWood = Label("Wood", have.transform);
			have.valueStone = Label("Stone", have.transform);
			have.valueGem = Label("Gem", have.transform);
			BuildBoostsPanel(panel.transform);
			Button("PauseButton", panel.transform, gui, "OnButtonPause_Click");
			panel.SetActive(false);
			Set(gui, "gamePanel", panel);

			BuildInfoPanels(top, icons);
			BuildActionPanels(top, icons, objects);

			GameAchievementPanel achievement = Obj<GameAchievementPanel>("GameAchievementPanel", top);
			achievement.panel = Obj("Panel", achievement.transform);
			achievement.trophy = Slot("Trophy", achievement.panel.transform, TrophiesAtlas(), 0, 0);
			achievement.titleLabel = Label("Title", achievement.panel.transform);
			achievement.bodyLabel = Label("Body", achievement.panel.transform);
			achievement.panel.SetActive(false);
			Obj<AchievementManager>("AchievementManager").panel = achievement;
			Obj<tk2dSprite>("TimerArrow", top).gameObject.SetActive(false);

			TutorialsManager tutorials = objects.GetComponentInChildren<TutorialsManager>();
			tutorials.UIBlocker = blocker.transform;
			tutorials.UIBlockers = blockers;
			BuildTutorials(tutorials);

			wqWindowManager windows = WindowManager("Game", root);
			gui.windowManager = windows;
			windows.isGamescene = true;
			Set(windows, "objectsManager", objects);
			Transform wnds = windows.transform;
			StartMessage start = BuildStartMessage(wnds, blocker);
			windows.startMessage = start;
			AddWindows(windows,
				BuildStartPanel(wnds, blocker), start, BuildFinishPanel(wnds, objects), BuildPausePanel(wnds),
				BuildSettingsPanel(wnds, windows), BuildComplexityPanel(wnds), BuildCreditsPanel(wnds), BuildConfirmPanel(wnds));
			Set(windows, "CollectionFind", Obj("CollectionFind", root));

			tk2dSprite shadowScene = Obj<tk2dSprite>("ShadowScene", root);
			shadowScene.gameObject.SetActive(false);
			Set(gui, "shadowScene", shadowScene);
		}

		/// <summary>
		/// The prefabs of the first levels' tutorials and the blockers they switch
		/// (Game_temp.Tutorials.cs).
		/// </summary>
		static partial void BuildTutorials(TutorialsManager tutorials);

		/// <summary>
		/// Hands the manager the tutorial prefab of a level.
		/// </summary>
		private static void AddTutorial(TutorialsManager tutorials, int level, GameObject prefab)
		{
			var all = new List<TutorialsManager.ImplementationPrefabDescription>((TutorialsManager.ImplementationPrefabDescription[])typeof(TutorialsManager)
				.GetField("implementationsPrefabsDescriptions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tutorials));
			all.Add(new TutorialsManager.ImplementationPrefabDescription { targetLevel = level, targetPrefab = prefab });
			Set(tutorials, "implementationsPrefabsDescriptions", all.ToArray());
		}

		/// <summary>
		/// The prefabs of the special buildings and objects, with their levels' tutorials
		/// (Game_temp.Special.cs).
		/// </summary>
		static partial void BuildSpecialObjects(ObjectsManager objects, TutorialsManager tutorials, tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons);

		/// <summary>
		/// The prefabs of the other worker houses and their units, the creatures that stand on the
		/// map and the collection items, with their levels' tutorials (Game_temp.Creatures.cs).
		/// </summary>
		static partial void BuildCreatures(ObjectsManager objects, TutorialsManager tutorials, tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons);

		/// <summary>
		/// The prefabs of the enemies and their levels' tutorials (Game_temp.Enemies.cs).
		/// </summary>
		static partial void BuildEnemies(ObjectsManager objects, TutorialsManager tutorials, tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons);

		/// <summary>
		/// The level's tasks: each a text and its icon in a row; the panel hides the rows of no task.
		/// </summary>
		private static void BuildTasksPanel(Transform parent)
		{
			TasksPanel tasks = Obj<TasksPanel>("TasksPanel", parent);
			tasks.taskIconsAtlas = Atlas("TaskIconsAtlas", "task_unsolved", "task_solved");
			int count = taskCount;
			tasks.tasks = new tk2dTextMesh[count];
			tasks.tasksIcons = new tk2dBaseSprite[count];
			tasks.tasksEndEffect = new ParticleSystem[count];
			for (int i = 0; i < count; i++)
			{
				Transform row = Obj("Task" + (i + 1), tasks.transform).transform;
				tasks.tasks[i] = Label("Text", row);
				tasks.tasksIcons[i] = Obj<tk2dSprite>("Icon", row);
				tasks.tasksIcons[i].SetSprite(tasks.taskIconsAtlas, "task_unsolved");
				tasks.tasksEndEffect[i] = Obj<ParticleSystem>("EndEffect", row);
			}
		}

		private static void BuildTimerPanel(Transform parent)
		{
			TimerPanel timer = Obj<TimerPanel>("TimerPanel", parent);
			timer.levelNumber = Label("LevelNumber", timer.transform);
			timer.timeProgress = Obj<tk2dUIProgressBar>("TimeProgress", timer.transform);
			timer.timeProgressFiller = Obj<tk2dSprite>("Filler", timer.transform).gameObject;
			timer.hideEffect = Obj<ParticleSystem>("HideEffect", timer.transform);
			timer.stars = new GameObject[Player.MAX_STARS];
			timer.starsAnims = new Animation[Player.MAX_STARS];
			for (int i = 0; i < Player.MAX_STARS; i++)
			{
				timer.stars[i] = Obj<tk2dSprite>("Star" + (i + 1), timer.transform).gameObject;
				timer.starsAnims[i] = timer.stars[i].AddComponent<Animation>();
				AddClip(timer.starsAnims[i], "star_lost");
				timer.starsAnims[i].clip = timer.starsAnims[i].GetClip("star_lost");
			}
		}

		/// <summary>
		/// An item for each boost, shown when the level makes it available.
		/// </summary>
		private static void BuildBoostsPanel(Transform parent)
		{
			BoostsPanel boosts = Obj<BoostsPanel>("BoostsPanel", parent);
			var items = new List<UIBoostItem>();
			foreach (BoostsManager.BoostType type in System.Enum.GetValues(typeof(BoostsManager.BoostType)))
			{
				UIBoostItem item = Obj<UIBoostItem>("Boost" + type, boosts.transform);
				item.boostType = type;
				tk2dUIItem click = item.gameObject.AddComponent<tk2dUIItem>();
				click.sendMessageTarget = item.gameObject;
				click.SendMessageOnClickMethodName = "OnClick";
				items.Add(BoostItem(item, items.Count));
			}
			Set(boosts, "boostItems", items);
		}

		/// <summary>
		/// The info panels, for one to four resources needed; the last one takes more.
		/// </summary>
		private static void BuildInfoPanels(Transform root, tk2dSpriteCollectionData icons)
		{
			InfoPanelManager info = Obj<InfoPanelManager>("InfoPanelManager", root);
			info.panelsContainer = Obj("Panels", info.transform).transform;
			info.panels = new InfoPanel[4];
			for (int i = 0; i < info.panels.Length; i++)
			{
				InfoPanel panel = Obj<InfoPanel>("InfoPanel" + (i + 1), info.panelsContainer);
				panel.titleText = Label("Title", panel.transform);
				panel.needText = Label("Need", panel.transform);
				panel.giveText = Label("Give", panel.transform);
				panel.needIcons = Enumerable.Range(1, i + 1).Select(n => Icon("NeedIcon" + n, panel.transform, icons)).ToArray();
				panel.needValues = Enumerable.Range(1, i + 1).Select(n => Label("NeedValue" + n, panel.transform)).ToArray();
				panel.giveIcons = Enumerable.Range(1, 4).Select(n => Icon("GiveIcon" + n, panel.transform, icons)).ToArray();
				panel.giveValues = Enumerable.Range(1, 4).Select(n => Label("GiveValue" + n, panel.transform)).ToArray();
				panel.gameObject.SetActive(false);
				info.panels[i] = panel;
			}
		}

		/// <summary>
		/// The panels shown over a map object: no way, no well, not enough resources (for one to
		/// five resources), and the work panel that each job copies.
		/// </summary>
		private static void BuildActionPanels(Transform root, tk2dSpriteCollectionData icons, ObjectsManager objects)
		{
			ActionPanelsManager actions = Obj<ActionPanelsManager>("ActionPanelsManager", root);
			actions.panelsContainer = Obj("Panels", actions.transform);
			Transform panels = actions.panelsContainer.transform;
			actions.noWayPanel = Label("NoWayPanel", panels, "game_hnt_no_way").gameObject;
			actions.noWayPanel.SetActive(false);
			actions.noWellPanel = Label("NoWellPanel", panels, "game_hnt_no_well").gameObject;
			actions.noWellPanel.SetActive(false);
			actions.noResourcesPanels = new NoResourcesPanel[5];
			for (int i = 0; i < actions.noResourcesPanels.Length; i++)
			{
				NoResourcesPanel panel = Obj<NoResourcesPanel>("NoResourcesPanel" + (i + 1), panels);
				panel.icon = Enumerable.Range(1, i + 1).Select(n => Icon("Icon" + n, panel.transform, icons)).ToArray();
				panel.textValue = Enumerable.Range(1, i + 1).Select(n => Label("Value" + n, panel.transform)).ToArray();
				panel.TopPanelLine = objects.AnchorLine;
				Fill(panel).gameObject.SetActive(false);
				actions.noResourcesPanels[i] = panel;
			}
			WorkPanel work = EngineLoop.Prefab("WorkPanel").AddComponent<WorkPanel>();
			Set(work, "timerLabel", Label("Timer", work.transform));
			actions.workPanel = Fill(work).gameObject;
		}

		// ---- the windows ----

		private static wqWindow BuildStartPanel(Transform parent, GameObject blocker)
		{
			StartPanel wnd = Window<StartPanel>("StartPanel", parent, null);
			Transform t = wnd.transform;
			wnd.textTitle = Label("Title", t);
			wnd.startLevelText = Label("LevelText", t);
			wnd.startPicturesAtlas = Atlas("StartPicturesAtlas", "1_scotland", "2_malta", "3_africa", "4_europe", "5_parallel_world");
			wnd.startPictureSprite = Obj<tk2dSprite>("Picture", t);
			wnd.tasks = Enumerable.Range(1, taskCount).Select(i => Label("Text", Obj("Task" + i, t).transform)).ToArray();
			wnd.UIBlocker = blocker;
			Button("OkButton", t, wnd, "OnButtonOk_Click", "common_btn_ok");
			return wnd;
		}

		private static StartMessage BuildStartMessage(Transform parent, GameObject blocker)
		{
			StartMessage wnd = Window<StartMessage>("StartMessage", parent, "game_txt_start_message");
			wnd.UIBlocker = blocker;
			Button("OkButton", wnd.transform, wnd, "OnButtonOk_Click", "common_btn_ok");
			return wnd;
		}

		/// <summary>
		/// The finish window: the stars earned, the trophies earned in the level and the
		/// collection items found, and the continue and restart buttons (the expert group for
		/// three stars).
		/// </summary>
		private static wqWindow BuildFinishPanel(Transform parent, ObjectsManager objects)
		{
			FinishPanel wnd = Window<FinishPanel>("FinishPanel", parent, "finish_txt_header");
			Transform t = wnd.transform;
			wnd.objectsManager = objects;
			wnd.stars = Enumerable.Range(1, Player.MAX_STARS).Select(i => Obj<tk2dSprite>("Star" + i, t).gameObject).ToArray();
			foreach (GameObject star in wnd.stars)
				star.SetActive(false);
			tk2dSpriteCollectionData trophies = TrophiesAtlas();
			wnd.trophiesGroup = Obj("Trophies", t);
			wnd.trophies = Enumerable.Range(0, 3).Select(i => Slot("Trophy" + (i + 1), wnd.trophiesGroup.transform, trophies, -160 + 160 * i, 0)).ToArray();
			wnd.collectionGroup = Obj("Collection", t);
			tk2dSpriteCollectionData collectibles = CollectiblesAtlas();
			for (int i = 1; i <= 3; i++)
				Obj<tk2dSprite>("Sprite", Obj("Item" + i, wnd.collectionGroup.transform).transform).Collection = collectibles;
			wnd.CollectionFind = Obj("CollectionFind", t);
			wnd.buttonGroupNormal = Obj("Buttons", t);
			wnd.buttonGroupExpert = Obj("ExpertButtons", t);
			foreach (GameObject group in new[] { wnd.buttonGroupNormal, wnd.buttonGroupExpert })
			{
				Button("ContinueButton", group.transform, wnd, "OnButtonContinue_Click", "finish_btn_continue");
				Button("RestartButton", group.transform, wnd, "OnButtonRestart_Click", "finish_btn_restart");
			}
			return wnd;
		}

		private static wqWindow BuildPausePanel(Transform parent)
		{
			PausePanel wnd = Window<PausePanel>("PausePanel", parent, "pause_txt_header");
			Transform t = wnd.transform;
			Button("ContinueButton", t, wnd, "OnButtonContinue_Click", "pause_btn_continue");
			Button("RestartButton", t, wnd, "OnButtonRestart_Click", "pause_btn_restart");
			Button("SettingsButton", t, wnd, "OnButtonSettings_Clicked", "title_btn_settings");
			Button("MapButton", t, wnd, "OnButtonMap_Clicked", "pause_btn_map");
			Button("MenuButton", t, wnd, "OnButtonMenu_Clicked", "map_btn_main_menu");
			return wnd;
		}
	}
}
