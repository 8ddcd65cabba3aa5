// Stands in for the Game_temp scene file's prefabs of the special buildings and objects: farms, lanterns, garden and holiday trees, the restorable sights, the crossings, hives and nests, the quest constructions and the chests.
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
		/// The quest constructions, by the prefix of their stage sprites, each with the prefab
		/// field that holds it.
		/// </summary>
		private static readonly string[] QuestPrefixes =
		{
			"airballoon_basket", "airballoon", "head_sfinks", "Holding_device", "lapa_sfinks", "observatory", "ray_gun",
			"sfinks", "ship", "tower", "radiotower", "tent", "dirfinder", "meteoshield", "powerhouse", "boer", "harvester",
			"steamram", "spybaloon", "steamboat", "superweapon",
		};

		private static readonly string[] QuestFields =
		{
			"prefab_airballoon_basket", "prefab_airballoon", "prefab_head_sfinks", "prefab_Holding_device", "prefab_lapa_sfinks",
			"prefab_observatory", "prefab_ray_gun", "prefab_sfinks", "prefab_ship", "prefab_tower", "prefab_radiotower",
			"prefab_tent", "prefab_dirfinder", "prefab_meteoshield", "prefab_powerhouse", "prefab_boer", "prefab_harvester",
			"prefab_steamram", "prefab_spybaloon", "prefab_steamboat", "prefab_superweapon",
		};

		/// <summary>
		/// The sprites the special objects' scripts set by name (numbered ones for variants 0 to 3).
		/// </summary>
		private static IEnumerable<string> SpecialSprites()
		{
			var names = new List<string>
			{
				"farm_strawberry", "farm_corn", "farm_grapes", "farm_pumpkin", "farm_destroyed", "farm_norn",
				"lantern", "lantern_destroyed", "garden_bed_1", "garden_sprout", "icon_pumpkin", "fir_tree_01", "fir_tree_02", "toy",
				"eagle_nest", "fish_net", "fish_net_broken", "port", "port_broken", "altar_broken", "altar_normal",
				"statue", "statue_broken", "castle", "station_1", "station_2", "station_destroy_1", "station_destroy_2", "cable_railway",
				"water_leaf_1", "superpower_stage_1", "platform_move", "bees", "eagle", "magic_tree",
			};
			for (int i = 0; i <= 3; i++)
				names.AddRange(new[] { "garden_tress_" + i, "garden_tress_burnen_" + i, "stonehenge_part_" + i + "_broken", "stonehenge_part_" + i + "_norm",
					"water_column_" + i, "water_column_" + i + "_destroyed", "eagle_nest_" + i + "_destroy" });
			foreach (string color in new[] { "blue", "green", "violet" })
				names.AddRange(new[] { "portal_" + color, "portal_" + color + "_disabled" });
			foreach (string side in new[] { "left", "right" })
				for (int stage = 1; stage <= 3; stage++)
				{
					names.Add("tunnel_crash_" + side + "_stage_" + stage);
					names.Add("subway_horizontal_" + side + "_stage_" + stage);
					names.Add("subway_vertical_" + side + "_stage_" + stage);
				}
			foreach (string state in new[] { "close", "open_full", "open_empty" })
				names.AddRange(new[] { "sunduk_" + state + "_left", "sunduk_" + state + "_right" });
			foreach (string prefix in QuestPrefixes)
				names.AddRange(Enumerable.Range(1, 5).Select(stage => prefix + "_stage_" + stage));
			return names;
		}

		static partial void BuildSpecialObjects(ObjectsManager objects, TutorialsManager tutorials, tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons)
		{
			AddSprites(atlas, SpecialSprites());

			objects.prefab_farm = Special<Farm>("Farm", atlas, 1).gameObject;
			Lantern lantern = Special<Lantern>("Lantern", atlas, 1);
			lantern.shineSprite = Shine(lantern.transform);
			objects.prefab_lantern = lantern.gameObject;
			JackLantern jack = Special<JackLantern>("JackLantern", atlas, 1);
			jack.shineSprite = Shine(jack.transform);
			objects.prefab_jackLantern = jack.gameObject;
			ChristmasTree tree = Special<ChristmasTree>("ChristmasTree", atlas, 1);
			tree.shineSprite = Shine(tree.transform);
			objects.prefab_christmasTree = tree.gameObject;
			objects.prefab_christmasBall = Special<ChristmasBall>("ChristmasBall", atlas, 1).gameObject;
			DeadTree dead = Special<DeadTree>("DeadTree", atlas, 1);
			dead.sprite_flowers = Obj<tk2dSprite>("Flowers", dead.transform);
			objects.prefab_deadTree = dead.gameObject;
			objects.prefab_gardenTree = Special<GardenTree>("GardenTree", atlas, 1).gameObject;
			objects.prefab_stoneHeadge = Special<Stoneheadge>("Stonehenge", atlas, 1).gameObject;
			// The well's first point is where a fireman draws water, the others where the next ones queue.
			objects.prefab_waterColumn = Special<WaterColumn>("WaterColumn", atlas, 4).gameObject;
			MagicTree magic = Special<MagicTree>("MagicTree", atlas, 1);
			magic.spriteObject.SetSprite("magic_tree");
			magic.m_Animator = Obj<Animation>("Anim", magic.transform);
			AddClip(magic.m_Animator, "magic_tree_restore");
			objects.prefab_magicTree = magic.gameObject;
			objects.prefab_beehives = Special<Beehives>("Beehives", atlas, 1).gameObject;
			objects.prefab_bees = Flyer<Bees>("Bees", atlas, "bees").gameObject;
			objects.prefab_eaglenest = Special<EagleNest>("EagleNest", atlas, 1).gameObject;
			objects.prefab_eagle = Flyer<Eagle>("Eagle", atlas, "eagle").gameObject;
			objects.prefab_fishnet = Special<FishNet>("FishNet", atlas, 1).gameObject;
			objects.prefab_wharf = Special<Wharf>("Wharf", atlas, 1).gameObject;
			objects.prefab_portal = Special<Portal>("Portal", atlas, 1).gameObject;
			objects.prefab_altar = Special<Altar>("Altar", atlas, 2).gameObject;
			Castle castle = Special<Castle>("Castle", atlas, 1);
			castle.spriteObject.SetSprite("castle");
			objects.prefab_castle = castle.gameObject;
			objects.prefab_statue = Special<Statue>("Statue", atlas, 1).gameObject;
			objects.prefab_cableway = BuildCableway(atlas);
			objects.prefab_subway = Special<Subway>("Subway", atlas, 1).gameObject;
			objects.prefab_tunnel_crash = Special<TunnelCrash>("TunnelCrash", atlas, 1).gameObject;
			BaseBuilding platform = Special<BaseBuilding>("PlatformMove", atlas, 1);
			platform.spriteObject.SetSprite("platform_move");
			objects.prefab_platform_move = platform.gameObject;
			objects.prefab_chest_product = Special<ChestProduct>("ChestProduct", atlas, 1).gameObject;
			objects.prefab_chest_product2 = Special<ChestProduct>("ChestProduct2", atlas, 1).gameObject;

			// What the obstacle prefab shows on a water lily (its planting clips, the kraken that may
			// sit on it) and on a fern.
			objects.prefab_waterlily = Special<Obstacle>("Waterlily", atlas, 2).gameObject;
			tk2dSpriteAnimation lily = EngineLoop.Prefab("WaterlilyAnimation").AddComponent<tk2dSpriteAnimation>();
			lily.clips = Enumerable.Range(1, 3).Select(i => new tk2dSpriteAnimationClip
			{
				name = "plant" + i,
				wrapMode = tk2dSpriteAnimationClip.WrapMode.Once,
				frames = new[] { new tk2dSpriteAnimationFrame { spriteCollection = atlas, spriteId = atlas.GetSpriteIdByName("water_leaf_1") } },
			}).ToArray();
			AnimationsLibsManager libs = Object.FindObjectOfType<AnimationsLibsManager>();
			var all = (AnimationsLibsManager.ObjectAnimationLib[])typeof(AnimationsLibsManager)
				.GetField("animationLibs", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(libs);
			Set(libs, "animationLibs", all.Append(new AnimationsLibsManager.ObjectAnimationLib { objectType = ObjectType.Obst_Waterlily, library = lily }).ToArray());
			objects.prefab_kraken = EngineLoop.Prefab("Kraken");
			objects.prefab_kraken.AddComponent<Animator>();
			objects.prefab_fern = EngineLoop.Prefab("Fern");
			objects.prefab_fern.AddComponent<Animator>();
			Obj<ParticleSystem>("IdleParticles", objects.prefab_fern.transform);

			for (int i = 0; i < QuestFields.Length; i++)
				typeof(ObjectsManager).GetField(QuestFields[i]).SetValue(objects, BuildQuestObject(QuestPrefixes[i], atlas));
		}

		/// <summary>
		/// A special object's prefab: the map object with its children filled, and those of them
		/// that its script switches on left off until then.
		/// </summary>
		private static T Special<T>(string name, tk2dSpriteCollectionData atlas, int workPoints) where T : BaseMapObject
		{
			T obj = Fill(MapObject<T>(name, atlas, workPoints));
			foreach (string off in new[] { "signal", "m_Particles", "m_HumoristIcon", "m_ActiveHumoristIcon", "m_RobotworkIcon", "m_ActiveRobotworkIcon" })
				obj.transform.Find(off)?.gameObject.SetActive(false);
			return obj;
		}

		/// <summary>
		/// The glow over a lit lantern or tree, off until lit.
		/// </summary>
		private static tk2dSprite Shine(Transform parent)
		{
			tk2dSprite shine = Obj<tk2dSprite>("Shine", parent);
			shine.gameObject.SetActive(false);
			return shine;
		}

		/// <summary>
		/// Bees or an eagle: the model standing on its point (second child) and the one that flies
		/// to a restored hive or nest (third child, as the script takes it), with its animator.
		/// </summary>
		private static T Flyer<T>(string name, tk2dSpriteCollectionData atlas, string sprite) where T : BaseMapObject
		{
			T obj = MapObject<T>(name, atlas, 1);
			obj.spriteObject.SetSprite(sprite);
			GameObject model = Obj("Model", obj.transform);
			Animator animator = Obj<Animator>("Flyer", obj.transform);
			Set(obj, "bees", model);
			Set(obj, "beesAnimator", animator);
			Set(obj, "beesParticles", model.AddComponent<ParticleSystem>());
			return Fill(obj);
		}

		/// <summary>
		/// A cableway station: its cabin, the rope to the other station, and the points where the
		/// rope starts and ends and the cabin stops.
		/// </summary>
		private static GameObject BuildCableway(tk2dSpriteCollectionData atlas)
		{
			Cableway station = MapObject<Cableway>("Cableway", atlas, 1);
			station.spriteObject.SetSprite("station_destroy_1");
			tk2dSprite cabin = Obj<tk2dSprite>("Cabin", station.transform);
			cabin.Collection = atlas;
			station.Cabin = cabin.gameObject;
			station.Rope = Obj<LineRenderer>("Rope", station.transform);
			station.Rope.enabled = false;
			station.LeftStationRopeStart = Obj("LeftStationRopeStart", station.transform, 30, 60).transform;
			station.RightStationRopeFinish = Obj("RightStationRopeFinish", station.transform, -30, 60).transform;
			station.CabinLeftStation = Obj("CabinLeftStation", station.transform, 30, 40).transform;
			station.CabinRightStation = Obj("CabinRightStation", station.transform, -30, 40).transform;
			return Fill(station).gameObject;
		}

		/// <summary>
		/// A quest construction: the parts its stages switch on (each with its sprite and animator,
		/// and an animated child), the components it shows while it waits for them, the
		/// resources laid on it, and its own animators.
		/// </summary>
		private static GameObject BuildQuestObject(string prefix, tk2dSpriteCollectionData atlas)
		{
			QuestObject quest = MapObject<QuestObject>("Quest_" + prefix, atlas, 1);
			quest.gameObject.AddComponent<Animator>().enabled = false;
			quest.gameObject.AddComponent<tk2dSpriteAnimator>().enabled = false;
			quest.componentsEnabled = true;
			quest.Components = Obj("Components", quest.transform);
			quest.componentsList = new List<GameObject>();
			Obj("Component1", quest.Components.transform);
			quest.objectList = new List<GameObject>();
			for (int i = 1; i <= 7; i++)
			{
				tk2dSprite part = Obj<tk2dSprite>("Part" + i, quest.transform);
				part.Collection = atlas;
				part.gameObject.AddComponent<tk2dSpriteAnimator>().enabled = false;
				Obj<tk2dSpriteAnimator>("Anim", part.transform).enabled = false;
				part.gameObject.SetActive(false);
				quest.objectList.Add(part.gameObject);
			}
			quest.shineSprite = Shine(quest.transform);
			foreach (string res in new[] { "coil", "metalcoil", "barrel", "scrapmetal", "cart" })
			{
				GameObject laid = NamedSprite(res, quest.transform, atlas, "res_" + res);
				laid.SetActive(false);
				typeof(QuestObject).GetField(res).SetValue(quest, laid);
			}
			return Fill(quest).gameObject;
		}
	}
}
