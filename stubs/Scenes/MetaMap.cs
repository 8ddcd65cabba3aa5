// Stands in for the MetaMap scene file: the level map's two pages of level buttons, its bottom panel and its windows.
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static class MetaMap
	{
		/// <summary>
		/// Levels 1 to 50 lie on the first page, 51 to 60 on the second.
		/// </summary>
		private const int FirstPageLevels = 50;

		/// <summary>
		/// The decorations that come alive once their level is open, by level.
		/// </summary>
		private static readonly int[] EnvironmentLevels = { 5, 15, 25, 35, 45, 55 };

		/// <summary>
		/// The trophy slots of the trophies window, as in the main menu: the goals, then the missions.
		/// </summary>
		private static readonly AchievementType[] Trophies =
		{
			AchievementType.Expert01, AchievementType.Expert02, AchievementType.Expert03, AchievementType.Expert04,
			AchievementType.ExpertSE, AchievementType.Worker, AchievementType.IskIntellect, AchievementType.OpenedChest20,
			AchievementType.AllLevelResource99, AchievementType.RestoreBridge20, AchievementType.TakeResource1000,
			AchievementType.OtkrPuti, AchievementType.Builder, AchievementType.Champion, AchievementType.AllTrophies,
		};

		/// <summary>
		/// The sprite of each trophy slot as AchievementElement names it (a trophy not earned adds "_dis").
		/// </summary>
		private static readonly string[] TrophySprites =
		{
			"zolotoi_shotland_ostrov_dis", "zolotaya_malta_dis", "zolotaya_savanna_dis", "zolotaya_evropa_dis",
			"zoloto_imperyi", "prorab", "iskustvenniy_intelekt", "opytniy_vzlomshik",
			"vse_po_99", "mostostroitel", "velikiy_sobiretel",
			"iotkritiy_puti", "nastoyashiy_stroitel", "chempion", "pobeditel_po_zizni",
		};

		/// <summary>
		/// The collectibles shown beside the trophies, in the order of their info texts (01 to 14).
		/// </summary>
		private static readonly string[] Collectibles =
		{
			"kilt", "bagpipes", "balmoral", "sword", "knight's_helmet", "maltese_shield", "cork_helmet",
			"binoculars", "shotgun", "glass_ball_with_gothic_cathedral", "golden_plate_with_bridge", "key_to_the_city",
			"toothy_coral", "stone_with_Yorick's_face",
		};

		public static void Build()
		{
			GameObject camera = Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>().orthographic = true;

			MetaMapManager map = Obj<MetaMapManager>("MetaMap");
			Transform root = map.transform;
			map.Decor = new GameObject[0];
			map.selectEffect = Obj<tk2dSprite>("SelectEffect", root).gameObject;

			BuildSky(root);
			tk2dSpriteCollectionData spots = Atlas("MapButtonAtlas", "spot_1", "spot_2", "spot_3", "spot_4", "spot_5");
			map.Map1 = Obj<tk2dSprite>("Map1", root).gameObject;
			map.Map2 = Obj<tk2dSprite>("Map2", root).gameObject;
			for (int level = 1; level <= Player.MAX_LEVEL; level++)
				LevelButton(level <= FirstPageLevels ? map.Map1.transform : map.Map2.transform, level, spots);
			foreach (int level in EnvironmentLevels)
				EnvironmentObject(level <= FirstPageLevels ? map.Map1.transform : map.Map2.transform, level);
			// Each page has an arrow to the other, since the panel's change-map button is hidden by the map.
			Button("NextMapButton", map.Map1.transform, map, "ChangeMap", "map_btn_map2").transform.localPosition = new Vector3(900, 0, 0);
			Button("PrevMapButton", map.Map2.transform, map, "ChangeMap", "map_btn_map1").transform.localPosition = new Vector3(-900, 0, 0);

			tk2dSprite shadowScene = Obj<tk2dSprite>("ShadowScene", root);
			shadowScene.color = Color.black;
			Set(map, "shadowScene", shadowScene);

			// The bottom panel; the map hides the other-games, change-map, buy and restore buttons.
			Animation bottomPanel = Obj<Animation>("BottomPanel", root);
			AddClip(bottomPanel, "bottom_panel_show");
			AddClip(bottomPanel, "bottom_panel_hide");
			Set(map, "bottomPanelAnim", bottomPanel);
			Transform panel = bottomPanel.transform;
			Button("PlayButton", panel, map, "MoveToGame", "title_btn_play");
			Button("MainMenuButton", panel, map, "MoveToMainMenu", "map_btn_main_menu");
			Button("CollectionsButton", panel, map, "MoveToCollection", "title_btn_collections");
			Button("SettingsButton", panel, map, "OpenSettingsPanel", "title_btn_settings");
			Set(map, "trophyButton", Button("TrophiesButton", panel, map, "OpenAchievementsPanel", "title_btn_trophies").gameObject);
			tk2dUIItem changeMap = Button("ChangeMapButton", panel, map, "ChangeMap");
			Set(map, "changeMapButton", changeMap.gameObject);
			Set(map, "changeMapButtonLabel1", Label("Label1", changeMap.transform, "map_btn_map2").gameObject);
			tk2dTextMesh label2 = Label("Label2", changeMap.transform, "map_btn_map1");
			label2.gameObject.SetActive(false);
			Set(map, "changeMapButtonLabel2", label2.gameObject);
			Set(map, "otherGamesButton", Button("OtherGamesButton", panel, map, "OpenOtherGames", "title_btn_other_games").gameObject);
			tk2dUIItem buy = Button("BuyButton", panel, map, "OnButtonBuy_Clicked");
			map.m_BuyButton = buy.gameObject.AddComponent<tk2dSpriteButton>();
			map.m_BuyButtonLabel = Label("Label", buy.transform, "map_btn_buy");
			tk2dUIItem restore = Button("RestoreButton", panel, map, "OnButtonRestore_Clicked");
			map.m_RestoreButton = restore.gameObject.AddComponent<tk2dSpriteButton>();
			map.m_RestoreButtonLabel = Label("Label", restore.transform, "map_btn_restore");

			// The loading overlay of a purchase, off until one starts.
			map.m_ShadowBack = Obj<tk2dSprite>("LoadingShadow", root);
			map.m_ShadowBack.gameObject.SetActive(false);
			map.m_SpriteAnim = Obj<tk2dSprite>("LoadingSpinner", root);
			map.m_SpriteAnim.gameObject.SetActive(false);

			BuildWindows(map);
		}

		/// <summary>
		/// The clouds, slow and low to fast and high.
		/// </summary>
		private static void BuildSky(Transform root)
		{
			Transform sky = Obj("Sky", root).transform;
			tk2dSpriteCollectionData atlas = Atlas("CloudsAtlas", "cloud_1", "cloud_2", "cloud_3", "cloud_4");
			for (int index = 1; index <= 4; index++)
			{
				GameObject cloud = Obj("Cloud" + index, sky, -1200 + 700 * index, index < 3 ? 300 : 550);
				SkyCloud sc = cloud.AddComponent<SkyCloud>();
				sc.index = index;
				sc.cloudAtlas = atlas;
				sc.cloudSprite = cloud.AddComponent<tk2dSprite>();
				sc.cloudSprite.SetSprite(atlas, "cloud_" + index);
			}
		}

		/// <summary>
		/// A level's spot: its sprite, collider and renderer, the flag and stars shown when it is
		/// selected, and the road to it. The button handles its own click; the objects are named
		/// Level01 to Level60.
		/// </summary>
		private static void LevelButton(Transform page, int level, tk2dSpriteCollectionData atlas)
		{
			int i = (level - 1) % FirstPageLevels;
			// Rows of ten, every other row running back, as a path winding up the page.
			int row = i / 10;
			int col = row % 2 == 0 ? i % 10 : 9 - i % 10;
			GameObject go = Obj("Level" + level.ToString("00"), page, -810 + 180 * col, -400 + 180 * row);
			MapLevelButton button = go.AddComponent<MapLevelButton>();
			button.levelNum = level;
			go.AddComponent<tk2dUIItem>();
			button.mapButtonAtlas = atlas;
			button.buttonSprite = go.AddComponent<tk2dSprite>();
			button.buttonSprite.SetSprite(atlas, "spot_1");
			button.btnCollider = go.AddComponent<BoxCollider>();
			button.btnRenderer = go.GetComponent<MeshRenderer>();
			button.flag = Obj<tk2dSprite>("Flag", go.transform).gameObject;
			button.flag.SetActive(false);
			button.starsGroup = Obj("Stars", go.transform);
			button.stars = new GameObject[Player.MAX_STARS];
			for (int s = 0; s < Player.MAX_STARS; s++)
				button.stars[s] = Obj<tk2dSprite>("Star" + (s + 1), button.starsGroup.transform).gameObject;
			button.starsGroup.SetActive(false);
			button.road = Obj<tk2dSprite>("Road", go.transform).gameObject;
		}

		/// <summary>
		/// A decoration beside a level, its animation started once the level is open.
		/// </summary>
		private static void EnvironmentObject(Transform page, int level)
		{
			GameObject go = Obj("Decoration" + level.ToString("00"), page, -700 + 30 * (level % 50), -300 + 18 * (level % 50));
			MapEnvironmentObject env = go.AddComponent<MapEnvironmentObject>();
			env.levelNum = level;
			env.envObject = Obj<tk2dSprite>("Object", go.transform).gameObject;
			env.envObject.SetActive(false);
			env.anim = env.envObject.AddComponent<Animation>();
			var clip = new AnimationClip();
			clip.name = "idle";
			env.anim.AddClip(clip, clip.name);
			env.anim.clip = clip;
		}

		/// <summary>
		/// The map's window manager (also the one the shared panels reach through
		/// wqSingleWindowManager) and its windows: the settings with credits and difficulty, the
		/// trophies, and the unlock and rate windows that no script of the map shows.
		/// </summary>
		private static void BuildWindows(MetaMapManager map)
		{
			wqWindowManager windows = Obj<wqWindowManager>("WindowManager", map.transform);
			windows.ManagerName = "MetaMap";
			windows.gameObject.AddComponent<wqSingleWindowManager>().wndManager = windows;
			map.windowManager = windows;
			tk2dSprite shadow = Obj<tk2dSprite>("Shadow", windows.transform);
			shadow.color = new Color(0, 0, 0, 0);
			shadow.gameObject.SetActive(false);
			windows.shadow = shadow.gameObject;
			// A clip with no curves: the window shows or hides at once, through OnStartShow and OnFinishShow.
			wqCustomClip clip = Obj<wqCustomClip>("WindowClip", windows.transform);

			Transform wnds = windows.transform;
			wqWindow[] all =
			{
				BuildSettingsPanel(wnds, windows), BuildCreditsPanel(wnds), BuildComplexityPanel(wnds), BuildAchievementsPanel(wnds),
				BuildUnlockLevelsPanel(wnds), BuildRatePanel(wnds),
			};
			foreach (wqWindow wnd in all)
			{
				Set(wnd, "animShowClip", clip);
				Set(wnd, "animHideClip", clip);
				Fill(wnd);
				wnd.gameObject.SetActive(false);
			}
			Set(windows, "windows", all);
			Fill(windows);
		}

		/// <summary>
		/// An atlas asset holding blank sprites of these names.
		/// </summary>
		private static tk2dSpriteCollectionData Atlas(string name, params string[] sprites)
		{
			tk2dSpriteCollectionData atlas = EngineLoop.Prefab(name).AddComponent<tk2dSpriteCollectionData>();
			atlas.spriteDefinitions = sprites.Select(s => new tk2dSpriteDefinition { name = s }).ToArray();
			return atlas;
		}

		private static void AddClip(Animation animation, string name)
		{
			var clip = new AnimationClip();
			clip.name = name;
			animation.AddClip(clip, name);
		}

		/// <summary>
		/// A window object under the window manager, with its title.
		/// </summary>
		private static T Window<T>(string name, Transform parent, string titleId) where T : wqWindow
		{
			T wnd = Obj<T>(name, parent);
			if (titleId != null)
				Label("Title", wnd.transform, titleId);
			return wnd;
		}

		private static wqWindow BuildSettingsPanel(Transform parent, wqWindowManager windows)
		{
			SettingsPanel wnd = Window<SettingsPanel>("SettingsPanel", parent, "options_txt_header");
			Transform t = wnd.transform;
			Label("SoundLabel", t, "options_txt_sound");
			wnd.soundButton = Button("SoundButton", t, wnd, "OnButtonSound_Clicked").gameObject.AddComponent<tk2dSpriteButton>();
			wnd.soundSlider = Slider("SoundSlider", t, wnd, "OnSliderSound_ValueChanged");
			Label("MusicLabel", t, "options_txt_music");
			wnd.musicButton = Button("MusicButton", t, wnd, "OnButtonMusic_Clicked").gameObject.AddComponent<tk2dSpriteButton>();
			wnd.musicSlider = Slider("MusicSlider", t, wnd, "OnSliderMusic_ValueChanged");
			wnd.fullScreenToggle = Toggle("FullscreenToggle", t, wnd, "OnToggleFullscreen_Toggle", "options_txt_fullscreen");
			wnd.systemCursorToggle = Toggle("SystemCursorToggle", t, wnd, "OnToggleSystemCursor_Changed", "options_txt_system_cursor");
			wnd.complexityButton = Button("ComplexityButton", t, wnd, "OnButtonComplexity_Clicked", "options_btn_complexity").gameObject.AddComponent<tk2dSpriteButton>();
			Button("CreditsButton", t, wnd, "OnButtonCredits_Clicked", "options_btn_credits");
			Button("OkButton", t, wnd, "OnButtonOk_Clicked", "common_btn_ok");
			Button("DeclineButton", t, wnd, "OnButtonDecline_Clicked", "common_btn_cancel");
			wnd.m_ShowCreditsEvent = new UnityEngine.Events.UnityEvent();
			wnd.m_ShowCreditsEvent.AddListener(() => windows.ChangeWndTo("CreditsPanel"));
			return wnd;
		}

		private static tk2dUIScrollbar Slider(string name, Transform parent, Component target, string handler)
		{
			tk2dUIScrollbar slider = Obj<tk2dUIScrollbar>(name, parent);
			slider.sendMessageTarget = target.gameObject;
			slider.SendMessageOnScrollMethodName = handler;
			return slider;
		}

		private static tk2dUIToggleButton Toggle(string name, Transform parent, Component target, string handler, string captionId)
		{
			tk2dUIToggleButton toggle = Obj<tk2dUIToggleButton>(name, parent);
			toggle.uiItem = toggle.gameObject.AddComponent<tk2dUIItem>();
			toggle.gameObject.AddComponent<ButtonSound>();
			toggle.sendMessageTarget = target.gameObject;
			toggle.SendMessageOnToggleMethodName = handler;
			Caption(toggle.gameObject, captionId);
			return toggle;
		}

		private static wqWindow BuildCreditsPanel(Transform parent)
		{
			CreditsPanel wnd = Window<CreditsPanel>("CreditsPanel", parent, "credits_txt_header");
			Label("Body", wnd.transform, "credits_txt_body");
			Button("OkButton", wnd.transform, wnd, "OnButtonOk_Clicked", "common_btn_ok");
			return wnd;
		}

		/// <summary>
		/// The difficulty buttons are children of the panel (complexitybutton reads the panel from its parent); their
		/// hint is the sixth child of the info panel.
		/// </summary>
		private static wqWindow BuildComplexityPanel(Transform parent)
		{
			ComplexityPanel wnd = Window<ComplexityPanel>("ComplexityPanel", parent, "options_txt_complexity_header");
			Transform t = wnd.transform;
			wnd.easyButton = ComplexityButton("EasyButton", wnd, "OnButtonEasy_Clicked", "options_btn_relaxed", 1);
			wnd.normalButton = ComplexityButton("NormalButton", wnd, "OnButtonNormal_Clicked", "options_btn_normal", 2);
			wnd.hardButton = ComplexityButton("HardButton", wnd, "OnButtonHard_Clicked", "options_btn_hard", 3);
			Button("OkButton", t, wnd, "OnButtonOk_Clicked", "common_btn_ok");
			Button("CancelButton", t, wnd, "OnButtonCancel_Clicked", "common_btn_cancel");
			wnd.InfoPanel = Obj("InfoPanel", t).transform;
			foreach (string part in new[] { "Background", "Frame", "Arrow", "Shadow", "Icon" })
				Obj<tk2dSprite>(part, wnd.InfoPanel);
			Label("Text", wnd.InfoPanel, "options_txt_normal_mode");
			wnd.InfoPanel.gameObject.SetActive(false);
			return wnd;
		}

		private static tk2dSpriteButton ComplexityButton(string name, ComplexityPanel wnd, string handler, string captionId, int complexity)
		{
			tk2dUIItem item = Button(name, wnd.transform, wnd, handler, captionId);
			item.transform.localPosition = new Vector3(-200, 100 - 100 * complexity, 0);
			item.gameObject.AddComponent<complexitybutton>().complexity = complexity;
			return item.gameObject.AddComponent<tk2dSpriteButton>();
		}

		/// <summary>
		/// The trophy slots in rows, the collectibles below them, and the one description pop-up they share; a slot
		/// shows its description while pressed, below it on the top row and above it elsewhere.
		/// </summary>
		private static wqWindow BuildAchievementsPanel(Transform parent)
		{
			AchievementsPanel wnd = Window<AchievementsPanel>("AchievementsPanel", parent, "achievements_txt_header");
			tk2dSpriteCollectionData atlas = Atlas("TrophiesAtlas", TrophySprites.Concat(TrophySprites.Select(s => s + "_dis")).Concat(Collectibles).ToArray());

			Transform trophies = Obj<AchievementPanel>("Trophies", wnd.transform).transform;
			for (int i = 0; i < Trophies.Length; i++)
			{
				AchievementElement slot = Slot("Trophy_" + Trophies[i], trophies, atlas, -300 + 120 * (i % 8), 250 - 150 * (i / 8));
				slot.type = Trophies[i];
				slot.offsetDirection = i < 8 ? -1 : 1;
			}
			Transform collectibles = Obj("Collectibles", wnd.transform).transform;
			for (int i = 0; i < Collectibles.Length; i++)
			{
				AchievementElement slot = Slot("Collectible_" + Collectibles[i], collectibles, atlas, -360 + 120 * (i % 7), -100 - 120 * (i / 7));
				slot.CollectionItem = true;
				((tk2dSprite)slot.trophieSprite).SetSprite(atlas, Collectibles[i]);
				CollectorsElement collector = slot.gameObject.AddComponent<CollectorsElement>();
				collector.achievmentelement = slot;
				collector.achievmentPanel = true;
			}

			AchievementDescription description = Obj<AchievementDescription>("AchievementDescription", wnd.transform);
			description.panel = Obj("Panel", description.transform);
			description.titleLabel = Label("Title", description.panel.transform);
			description.bodyLabel = Label("Body", description.panel.transform);
			description.panel.SetActive(false);

			Button("OkButton", wnd.transform, wnd, "OnButtonOk_Clicked", "common_btn_ok");
			return wnd;
		}

		/// <summary>
		/// A trophy or collectible slot: pressing it sends OnButtonAchievement_Down, releasing it OnButtonAchievement_Up;
		/// its first child is the sprite.
		/// </summary>
		private static AchievementElement Slot(string name, Transform parent, tk2dSpriteCollectionData atlas, float x, float y)
		{
			AchievementElement slot = Obj(name, parent, x, y).AddComponent<AchievementElement>();
			slot.trophieAtlas = atlas;
			slot.trophieSprite = Obj<tk2dSprite>("Sprite", slot.transform);
			tk2dUIItem item = slot.gameObject.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = slot.gameObject;
			item.SendMessageOnDownMethodName = "OnButtonAchievement_Down";
			item.SendMessageOnUpMethodName = "OnButtonAchievement_Up";
			return slot;
		}

		/// <summary>
		/// The unlock window: buy the full game or watch a video for the next level; no script of the map shows it.
		/// </summary>
		private static wqWindow BuildUnlockLevelsPanel(Transform parent)
		{
			UnlockLevelsPanel wnd = Window<UnlockLevelsPanel>("UnlockLevelsPanel", parent, "unlock_txt_header");
			Transform t = wnd.transform;
			wnd.unlockLevelsLabel = Label("UnlockLevelsLabel", t, "unlock_txt_unlock_levels");
			wnd.noAdvertisementLabel = Label("NoAdvertisementLabel", t, "unlock_txt_no_advertisement");
			wnd.noInternetLabel = Label("NoInternetLabel", t, "unlock_txt_no_internet");
			tk2dUIItem buy = Button("BuyButton", t, wnd, "OnButtonBuy_Clicked");
			wnd.m_BuyButton = buy.gameObject.AddComponent<tk2dSpriteButton>();
			wnd.m_BuyLabel = Label("Label", buy.transform, "map_btn_buy");
			wnd.m_BuyAnim = Obj<tk2dSpriteAnimator>("Waiting", buy.transform);
			tk2dUIItem play = Button("VideoButton", t, wnd, "OnButtonVideo_Clicked");
			wnd.m_PlayButton = play.gameObject.AddComponent<tk2dSpriteButton>();
			wnd.m_PlayIcon = Obj<tk2dSprite>("Icon", play.transform);
			wnd.m_PlayAnim = Obj<tk2dSpriteAnimator>("Waiting", play.transform);
			Button("CloseButton", t, wnd, "OnButtonClose_Clicked", "common_btn_close");
			wnd.m_ShadowBack = Obj<tk2dSprite>("LoadingShadow", t);
			wnd.m_ShadowBack.gameObject.SetActive(false);
			wnd.m_SpriteAnim = Obj<tk2dSprite>("LoadingSpinner", t);
			wnd.m_SpriteAnim.gameObject.SetActive(false);
			return wnd;
		}

		/// <summary>
		/// The rating prompt; no script of the map shows it.
		/// </summary>
		private static wqWindow BuildRatePanel(Transform parent)
		{
			RatePanel wnd = Window<RatePanel>("RatePanel", parent, "rate_txt_header");
			Label("Body", wnd.transform, "rate_txt_body");
			Button("RateNowButton", wnd.transform, wnd, "OnButtonRateNow_Clicked", "rate_btn_now");
			Button("RateLaterButton", wnd.transform, wnd, "OnButtonRateLater_Clicked", "rate_btn_later");
			Button("RateNotNowButton", wnd.transform, wnd, "OnButtonRateNotNow_Clicked", "rate_btn_not_now");
			return wnd;
		}
	}
}
