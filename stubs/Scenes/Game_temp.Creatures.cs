// Stands in for the Game_temp scene file's other worker houses and their units, the creatures that stand on the map, the collection buildings and chest, and the tutorials of levels 6 and 10.
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static partial class Game_temp
	{
		/// <summary>
		/// The creatures whose script is Troll (a sprite that stands on its path point and plays
		/// its stand and yawn clips), by the ObjectsManager field prefab_ + name in lower case.
		/// </summary>
		private static readonly string[] TrollCreatures =
		{
			"Troll", "Troll2", "Ghost", "Wolf", "Idol", "Bear", "Mantikora", "Mummy", "Sphinks", "Yeti", "Cyclop",
			"Bogomol", "Iceman", "Lohnes", "Leon", "Ricar", "RobotBlack",
		};

		static partial void BuildCreatures(ObjectsManager objects, TutorialsManager tutorials, tk2dSpriteCollectionData atlas, tk2dSpriteCollectionData icons)
		{
			// The collection items the collection buildings make are resources, their sprite their
			// type in lower case; each creature and collection building shows its own sprite (the
			// collection chest's closed, full and empty sprites are the chest products' ones).
			string[] items = System.Enum.GetNames(typeof(CollectionType)).Where(n => n != "MAX").ToArray();
			AddSprites(atlas, items.Select(n => "res_" + n).Concat(items.Select(n => "collection_" + n))
				.Concat(TrollCreatures.Concat(new[] { "Sleepyhead", "Sleepyhead2" }).Select(n => n.ToLower())));

			objects.prefabs_wizardHouses = Levels(l => OtherHouse("WizardHouse0" + l, l, atlas));
			objects.prefabs_firemanHouses = Levels(l => OtherHouse("FiremanHouse0" + l, l, atlas));
			objects.prefabs_humoristHouses = Levels(l => HumoristHouse("HumoristHouse0" + l, l, atlas));
			objects.prefabs_workshopHouses = Levels(l => HumoristHouse("WorkshopHouse0" + l, l, atlas));
			objects.prefabs_railwcarrierHouses = Levels(l => OtherHouse("RailwayHouse0" + l, l, atlas));
			objects.prefabs_Sundhouses = Levels(l => OtherHouse("Sundhouse0" + l, l, atlas));

			objects.prefab_wizard = BuildWizard();
			objects.prefab_fireman = Unit<Fireman>("Fireman").gameObject;
			objects.prefab_humorist = Performer<Humorist, HumoristAnimationEvents, HumoristCollider>("Humorist");
			objects.prefab_robotwork = Performer<Robotwork, RobotworkAnimationEvents, RobotworkCollider>("Robotwork");

			objects.prefab_sleepyhead = BuildSleepyhead("Sleepyhead", atlas);
			objects.prefab_sleepyhead2 = BuildSleepyhead("Sleepyhead2", atlas);
			foreach (string creature in TrollCreatures)
				Set(objects, "prefab_" + creature.ToLower(), BuildTroll(creature, atlas));

			foreach (string item in items)
				Set(objects, "prefab_" + item, BuildCollectionBuilding(item, atlas));
			objects.prefab_baseObject = BuildCollectionChest(atlas);

			AddTutorial(tutorials, 6, BuildTutorial06());
			AddTutorial(tutorials, 10, BuildTutorial10());
		}

		/// <summary>
		/// A house whose units are not the workers that build it: a work point for each of its
		/// three units at home (a unit keeps the point it came home to) and one for the builder.
		/// </summary>
		private static GameObject OtherHouse(string name, int level, tk2dSpriteCollectionData atlas)
		{
			GameObject go = BuildHouse(name, level, atlas);
			House house = go.GetComponent<House>();
			for (int i = 1; i < 4; i++)
				house.workPoints.Add(new WorkPoint { visualPoint = Obj("WorkPoint" + (i + 1), go.transform, -40 + 80 * (i % 2), 40 * (i / 2) - 40 + 80 * (i % 2 == 0 ? 1 : 0)).transform });
			return go;
		}

		/// <summary>
		/// A humorist or workshop house: House shows its levels with their humorists out or at
		/// home by the sprite ids 20 to 25 of its collection, after the worker houses' six.
		/// </summary>
		private static GameObject HumoristHouse(string name, int level, tk2dSpriteCollectionData atlas)
		{
			GameObject go = OtherHouse(name, level, atlas);
			House house = go.GetComponent<House>();
			string[] sprites = HouseSprites.Concat(Enumerable.Range(6, 14).Select(i => "house_sprite" + i))
				.Concat(new[] { "humorist03_busy", "humorist01_free", "humorist02_busy", "humorist01_busy", "humorist03_free", "humorist02_free" }).ToArray();
			house.objectsAtlas = ((tk2dSprite)house.spriteObject).Collection = Atlas("HumoristHouseAtlas", sprites);
			return go;
		}

		/// <summary>
		/// A unit: its model, turned to face its way, with its animator, and the trail of the
		/// speed boost; the rest of its effects as blank children. A unit takes no clicks.
		/// </summary>
		private static T Unit<T>(string name) where T : Unit
		{
			GameObject go = EngineLoop.Prefab(name);
			T unit = go.AddComponent<T>();
			unit.modelTransfrom = Obj("Model", go.transform).transform;
			unit.animator = unit.modelTransfrom.gameObject.AddComponent<Animator>();
			unit.effect_speedBoost = Obj<TrailRenderer>("SpeedBoost", go.transform).gameObject;
			Fill(unit).uiItem.enabled = false;
			return unit;
		}

		/// <summary>
		/// The wizard: its cast clip calls SpawnCastEffect halfway and CastEffectEnded at its end
		/// on the model's WizardAnimationEvents.
		/// </summary>
		private static GameObject BuildWizard()
		{
			Wizard wizard = Unit<Wizard>("Wizard");
			wizard.castClip = new AnimationClip { name = "druidCast", length = 2f };
			wizard.castClip.events = new[]
			{
				new AnimationEvent { time = 1f, functionName = "SpawnCastEffect" },
				new AnimationEvent { time = 2f, functionName = "CastEffectEnded" },
			};
			wizard.animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { wizard.castClip } };
			wizard.modelTransfrom.gameObject.AddComponent<WizardAnimationEvents>().target = wizard;
			return wizard.gameObject;
		}

		/// <summary>
		/// The humorist or the robot worker: the receiver of its model's clip events, and the
		/// trigger that tells a production building it is there.
		/// </summary>
		private static GameObject Performer<T, TEvents, TCollider>(string name) where T : Unit where TEvents : MonoBehaviour where TCollider : MonoBehaviour
		{
			T unit = Unit<T>(name);
			Set(unit.modelTransfrom.gameObject.AddComponent<TEvents>(), "target", unit);
			GameObject trigger = Obj("Trigger", unit.modelTransfrom);
			trigger.AddComponent<SphereCollider>();
			Set(trigger.AddComponent<TCollider>(), "m_UnitReference", unit);
			return unit.gameObject;
		}

		/// <summary>
		/// A sleepyhead: a model turned on its pivot, with its animator, and a sphere collider (no
		/// box) that the tutorial of level 6 switches.
		/// </summary>
		private static GameObject BuildSleepyhead(string name, tk2dSpriteCollectionData atlas)
		{
			Sleepyhead sleepyhead = MapObject<Sleepyhead>(name, atlas, 1);
			Object.DestroyImmediate(sleepyhead.GetComponent<BoxCollider>());
			sleepyhead.gameObject.AddComponent<SphereCollider>();
			sleepyhead.spriteObject.SetSprite(name.ToLower());
			sleepyhead.modelPivot = Obj("ModelPivot", sleepyhead.transform).transform;
			sleepyhead.animator = sleepyhead.modelPivot.gameObject.AddComponent<Animator>();
			return Fill(sleepyhead).gameObject;
		}

		private static GameObject BuildTroll(string name, tk2dSpriteCollectionData atlas)
		{
			Troll troll = MapObject<Troll>(name, atlas, 1);
			troll.spriteObject.SetSprite(name.ToLower());
			troll.animator = troll.gameObject.AddComponent<tk2dSpriteAnimator>();
			return Fill(troll).gameObject;
		}

		/// <summary>
		/// A collection building: it makes its collection item (a resource of that name) at a work
		/// point, one at a time.
		/// </summary>
		private static GameObject BuildCollectionBuilding(string item, tk2dSpriteCollectionData atlas)
		{
			CollectionProduction building = MapObject<CollectionProduction>("Collection_" + item, atlas, 2);
			building.spriteObject.SetSprite("collection_" + item);
			building.level = 1;
			building.maxLevel = 1;
			building.product_type = (ResourceType)System.Enum.Parse(typeof(ResourceType), "Res_" + item);
			building.workAnim = WorkAnimation(building.transform);
			return Fill(building).gameObject;
		}

		/// <summary>
		/// The collection chest (Obj_chestcollect): no branch of GetPrefab names it, so it is the
		/// base object's prefab, a chest that shows itself closed on its path point.
		/// </summary>
		private static GameObject BuildCollectionChest(tk2dSpriteCollectionData atlas)
		{
			ChestProduct chest = MapObject<ChestProduct>("CollectionChest", atlas, 1);
			chest.workAnim = WorkAnimation(chest.transform);
			return Fill(chest).gameObject;
		}

		// ---- the tutorials ----

		/// <summary>
		/// A tutorial's prefab: a stage a child, each a hint and, over the map object of the
		/// level file that the step asks for (x, y), a button sending its handler.
		/// </summary>
		private static GameObject Tutorial<T>(string name, params (string hint, float x, float y, string handler)[] stages) where T : TutorialImplementation
		{
			T tutorial = EngineLoop.Prefab(name).AddComponent<T>();
			foreach (var step in stages)
			{
				Transform stage = Stage(tutorial, step.hint);
				if (step.handler != null)
					TutorialButton("Button", stage, tutorial, step.handler, new Vector3(step.x, step.y, 0));
			}
			return tutorial.gameObject;
		}

		/// <summary>
		/// Level 6: the humorist speeds up the sawmill, the workshop is built, food is gathered,
		/// and the sleepyhead, untouchable until then, is shown.
		/// </summary>
		private static GameObject BuildTutorial06()
		{
			return Tutorial<TutorialImplementation06>("Tutorial06",
				("tutorial_txt_level06_step01", 200, 0, "OnTutorialButton_ClickedFromSawmill"),
				("tutorial_txt_level06_step02", 0, 200, "OnTutorialButton_ClickedFromHumoristHouse"),
				("tutorial_txt_level06_step03", 0, 0, null),
				("tutorial_txt_level06_step04", 400, 0, "OnTutorialButton_ClickedSleepyhead"));
		}

		/// <summary>
		/// Level 10: the hall trades food for a gem.
		/// </summary>
		private static GameObject BuildTutorial10()
		{
			return Tutorial<TutorialImplementation10>("Tutorial10", ("tutorial_txt_level10_step01", 0, 200, "OnHallBtn_clicked"));
		}
	}
}
