// Stands in for the MetaMap scene file: the level map's two pages of level buttons, its bottom panel and its windows.
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.MainMenu;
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

		public static void Build()
		{
			MainCamera();

			MetaMapManager map = Obj<MetaMapManager>("MetaMap");
			Transform root = map.transform;
			map.Decor = new GameObject[0];
			map.selectEffect = Obj<tk2dSprite>("SelectEffect", root).gameObject;

			BuildSky(root);
			tk2dSpriteCollectionData spots = Atlas("MapButtonAtlas", "spot_1", "spot_2", "spot_3", "spot_4", "spot_5", "flag", "star");
			map.Map1 = Obj<tk2dSprite>("Map1", root).gameObject;
			map.Map2 = Obj<tk2dSprite>("Map2", root).gameObject;
			for (int level = 1; level <= Player.MAX_LEVEL; level++)
				LevelButton(level <= FirstPageLevels ? map.Map1.transform : map.Map2.transform, level, spots);
			foreach (int level in EnvironmentLevels)
				EnvironmentObject(level <= FirstPageLevels ? map.Map1.transform : map.Map2.transform, level);
			// Each page has an arrow to the other, since the panel's change-map button is hidden by the map.
			Button("NextMapButton", map.Map1.transform, map, "ChangeMap", "map_btn_map2").transform.localPosition = new Vector3(900, 0, 0);
			Button("PrevMapButton", map.Map2.transform, map, "ChangeMap", "map_btn_map1").transform.localPosition = new Vector3(-900, 0, 0);

			// The bottom panel; the map hides the other-games, change-map, buy and restore buttons.
			Transform panel = ShadowAndBottomPanel(map, root);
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
			button.flag = NamedSprite("Flag", go.transform, atlas, "flag");
			button.flag.SetActive(false);
			button.starsGroup = Obj("Stars", go.transform);
			button.stars = new GameObject[Player.MAX_STARS];
			for (int s = 0; s < Player.MAX_STARS; s++)
				button.stars[s] = NamedSprite("Star" + (s + 1), button.starsGroup.transform, atlas, "star");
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
			wqWindowManager windows = WindowManager("MetaMap", map.transform);
			map.windowManager = windows;
			Transform wnds = windows.transform;
			AddWindows(windows,
				BuildSettingsPanel(wnds, windows), BuildCreditsPanel(wnds), BuildComplexityPanel(wnds), BuildAchievementsPanel(wnds),
				BuildUnlockLevelsPanel(wnds), BuildRatePanel(wnds));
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
