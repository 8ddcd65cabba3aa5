// Stands in for the Collection scene file: the 14 collectibles with their name plates, the info panel and the way back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static class Collection
	{
		/// <summary>
		/// The collectibles in the order of their unlock slots (CollectionType), each with the
		/// CollectionInfoPanel handler that shows its texts and the string ids of those texts.
		/// </summary>
		private static readonly (CollectionType type, int info, string textId)[] Items =
		{
			(CollectionType.shotgun, 0, "09"), (CollectionType.binoculars, 1, "08"), (CollectionType.bagpipes, 2, "02"),
			(CollectionType.cork_helmet, 3, "07"), (CollectionType.golden_plate, 4, "11"), (CollectionType.glass_ball, 5, "10"),
			(CollectionType.key, 6, "12"), (CollectionType.kilt, 7, "01"), (CollectionType.knights_hemlet, 8, "05"),
			(CollectionType.maliiski_shit, 9, "06"), (CollectionType.stone_with, 12, "14"), (CollectionType.sword, 13, "04"),
			(CollectionType.toothy_coral, 10, "13"), (CollectionType.balmoral, 11, "03"),
		};

		public static void Build()
		{
			MainCamera();

			CollectionSceneManager scene = Obj<CollectionSceneManager>("Collection");
			Transform root = scene.transform;
			Label("Title", root, "collection_txt_header");

			// The info panel, placed under the collectible whose info it shows; its frames stay off until the first.
			CollectionInfoPanel info = Obj<CollectionInfoPanel>("InfoPanel", root);
			info.bigsizeList = new List<GameObject> { Obj<tk2dSprite>("BigBackground", info.transform).gameObject, Obj<tk2dSprite>("BigFrame", info.transform).gameObject };
			info.mediumsizeList = new List<GameObject> { Obj<tk2dSprite>("MediumBackground", info.transform).gameObject, Obj<tk2dSprite>("MediumFrame", info.transform).gameObject };
			info.standartizeList = new List<GameObject> { Obj<tk2dSprite>("Background", info.transform).gameObject, Obj<tk2dSprite>("Frame", info.transform).gameObject };
			foreach (GameObject frame in info.bigsizeList.Concat(info.mediumsizeList).Concat(info.standartizeList))
				frame.SetActive(false);
			Set(info, "Title", InfoText("TitleText", info.transform));
			Set(info, "Description", InfoText("DescriptionText", info.transform));
			info.objects = new Transform[Items.Length];

			// The collectibles, and the name plate of each; the manager shows those unlocked.
			CollectionManager manager = Obj<CollectionManager>("CollectionManager", root);
			GameObject objects = Obj("Objects", manager.transform);
			Transform plates = Obj("NamePlates", manager.transform).transform;
			var uiitems = new List<Transform>();
			for (int i = 0; i < Items.Length; i++)
			{
				string name = Items[i].type.ToString();
				GameObject go = Obj("Item_" + name, objects.transform, -780 + 260 * (i % 7), 200 - 330 * (i / 7));
				CollectionItem item = go.AddComponent<CollectionItem>();
				Set(item, "id", (int)Items[i].type);
				Set(item, "itname", name);
				go.AddComponent<tk2dSprite>();
				AddShowInfo(go, info, "ShowInfo_item" + Items[i].info);
				info.objects[Items[i].info] = go.transform;

				GameObject plate = Obj("Plate_" + name, plates, -780 + 260 * (i % 7), 90 - 330 * (i / 7));
				Caption(plate, "collinfopanel_title_" + Items[i].textId);
				uiitems.Add(plate.transform);
			}
			Set(manager, "objectscollection", objects);
			Set(manager, "items", new List<CollectionItem>());
			Set(manager, "uiitems", uiitems);
			Set(scene, "collectionManager", manager);

			// The bottom panel with the ways back.
			Transform panel = ShadowAndBottomPanel(scene, root);
			Button("MainMenuButton", panel, scene, "MoveToMainMenu", "map_btn_main_menu");
			Button("MapButton", panel, scene, "MoveToMetaMap", "collection_btn_map");

			scene.m_ShadowBack = Obj<tk2dSprite>("LoadingShadow", root);
			scene.m_ShadowBack.gameObject.SetActive(false);
			scene.m_SpriteAnim = Obj<tk2dSprite>("LoadingSpinner", root);
			scene.m_SpriteAnim.gameObject.SetActive(false);

			// The scene's window manager holds no window.
			wqWindowManager windows = Obj<wqWindowManager>("WindowManager", root);
			windows.ManagerName = "Collection";
			Set(windows, "windows", new wqWindow[0]);
			Fill(windows);
			scene.windowManager = windows;
			Fill(scene);
		}

		/// <summary>
		/// A text of the info panel, filled from the string id the panel gives it.
		/// </summary>
		private static LocalizationItem InfoText(string name, Transform parent)
		{
			tk2dTextMesh mesh = Label(name, parent, "");
			return mesh.GetComponent<LocalizationItem>();
		}

		/// <summary>
		/// Makes go a button that shows its info on a click and when the pointer enters it.
		/// </summary>
		private static void AddShowInfo(GameObject go, CollectionInfoPanel info, string handler)
		{
			tk2dUIItem item = go.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = info.gameObject;
			item.SendMessageOnClickMethodName = handler;
			go.AddComponent<ButtonSound>();
			HoverMessage hover = go.AddComponent<HoverMessage>();
			hover.target = info.gameObject;
			hover.methodName = handler;
		}

		/// <summary>
		/// Stands in for the EventTrigger the scene gives each collectible: when the pointer enters
		/// the item, the message is sent to the target, as the click sends it.
		/// </summary>
		private class HoverMessage : MonoBehaviour
		{
			public GameObject target;
			public string methodName;

			private void Awake()
			{
				GetComponent<tk2dUIItem>().OnHoverOver += OnHoverOver;
			}

			private void OnHoverOver()
			{
				target.SendMessage(methodName);
			}
		}
	}
}
