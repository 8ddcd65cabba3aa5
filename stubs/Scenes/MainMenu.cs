// Stands in for the MainMenu scene file: the menu, its windows, and the global managers the game starts with.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static class MainMenu
	{
		/// <summary>
		/// The trophy slots of the trophies window: the goals, then the missions.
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
			MainCamera();

			// The global managers, each on a root object of its own; the first load keeps them.
			Obj<LocalizationManager>("LocalizationManager");
			BuildProjectSettings();
			BuildAudioManager();

			MainMenuManager menu = Obj<MainMenuManager>("MainMenu");
			Transform root = menu.transform;
			LogoLoader logo = Obj<LogoLoader>("Logo", root);
			logo.logoRender = logo.gameObject.AddComponent<MeshRenderer>();
			logo.logoRender.material = new Material();
			Set(menu, "gameNameText", Label("GameName", root, "title_txt_game_name").gameObject);
			WelcomeLabel welcome = Obj<WelcomeLabel>("WelcomeLabel", root);
			welcome.label = welcome.gameObject.AddComponent<tk2dTextMesh>();
			Set(menu, "welcomeLabel", welcome.gameObject);
			CopyrightText copyright = Obj<CopyrightText>("CopyrightText", root);
			copyright.copyrightText = copyright.gameObject.AddComponent<tk2dTextMesh>();
			// The bottom panel with the menu's buttons; the bonus and other-games buttons are hidden by the menu.
			Transform panel = ShadowAndBottomPanel(menu, root);
			Button("PlayButton", panel, menu, "MoveToMap", "title_btn_play");
			Set(menu, "collectionsButton", Button("CollectionsButton", panel, menu, "MovetoCollectionPanel", "title_btn_collections").gameObject);
			Set(menu, "profilesButton", Button("ProfilesButton", panel, menu, "OpenPlayerPanel", "title_btn_profiles").gameObject);
			Set(menu, "trophyButton", Button("TrophiesButton", panel, menu, "OpenAchievementsPanel", "title_btn_trophies").gameObject);
			Button("SettingsButton", panel, menu, "OpenSettingsPanel", "title_btn_settings");
			Set(menu, "exitButton", Button("QuitButton", panel, menu, "OnButtonQuit_Click", "title_btn_quit").gameObject);
			Set(menu, "bonusButton", Obj("BonusButton", panel));
			Set(menu, "otherGamesButton", Obj("OtherGamesButton", panel));

			// The window manager, also the one the shared panels reach through wqSingleWindowManager.
			wqWindowManager windows = WindowManager("MainMenu", root);
			menu.windowManager = windows;
			Transform wnds = windows.transform;
			AddWindows(windows,
				BuildPlayersPanel(wnds), BuildNewPlayerPanel(wnds), BuildMessagePanel(wnds), BuildConfirmPanel(wnds),
				BuildSettingsPanel(wnds, windows), BuildCreditsPanel(wnds), BuildComplexityPanel(wnds), BuildAchievementsPanel(wnds));
		}

		private static void BuildProjectSettings()
		{
			ProjectSettings settings = Obj<ProjectSettings>("ProjectSettings");
			settings.isTrophiesEnabled = true;
			settings.showLocalizedGameName = true;
			settings.isCheatEnabled = false;
			settings.copyright = "Copyright (c) Time Manager Engine. All rights reserved.";
			settings.complexityHardDelta = 10;
			settings.cursorTexture = new Texture2D(32, 32);
		}

		/// <summary>
		/// A blank clip for every id: music of a minute, sounds of a second.
		/// </summary>
		private static void BuildAudioManager()
		{
			AudioManager audio = Obj<AudioManager>("AudioManager");
			var sounds = new List<AudioClipEntity>();
			var music = new List<AudioClipEntity>();
			foreach (AudioClipId id in Enum.GetValues(typeof(AudioClipId)))
			{
				bool isMusic = id.ToString().StartsWith("music_");
				int seconds = isMusic ? 60 : 1;
				(isMusic ? music : sounds).Add(new AudioClipEntity
				{
					Id = id,
					TargetAudioClip = AudioClip.Create(id.ToString(), seconds * 44100, 2, 44100, false),
					Volume = isMusic ? 0.7f : 1f,
				});
			}
			Set(audio, "soundAudioClipEntities", sounds);
			Set(audio, "musicAudioClipEntities", music);
			Set(audio, "gameMusicIds", new List<AudioClipId> { AudioClipId.music_01, AudioClipId.music_02, AudioClipId.music_03, AudioClipId.music_04, AudioClipId.music_05 });
		}


		/// <summary>
		/// A window object under the window manager, with its title.
		/// </summary>
		internal static T Window<T>(string name, Transform parent, string titleId) where T : wqWindow
		{
			T wnd = Obj<T>(name, parent);
			if (titleId != null)
				Label("Title", wnd.transform, titleId);
			return wnd;
		}

		private static wqWindow BuildPlayersPanel(Transform parent)
		{
			PlayersPanel wnd = Window<PlayersPanel>("PlayersPanel", parent, "profiles_txt_header");
			wnd.playersElements = new List<tk2dTextMesh>();
			wnd.elementsBorders = new List<GameObject>();
			tk2dSpriteCollectionData atlas = Atlas("ProfilesAtlas", "border");
			for (int i = 1; i <= Player.MAX_IDS; i++)
			{
				tk2dUIItem row = Button("PlayerRow" + i, wnd.transform, wnd, "OnPlayerElement_Clicked");
				row.transform.localPosition = new Vector3(0, 150 - 50 * i, 0);
				wnd.playersElements.Add(row.gameObject.AddComponent<tk2dTextMesh>());
				wnd.elementsBorders.Add(NamedSprite("Border", row.transform, atlas, "border"));
			}
			Set(wnd, "buttonNew", Button("CreateButton", wnd.transform, wnd, "OnButtonCreate_Clicked", "profiles_btn_create").gameObject.AddComponent<tk2dSpriteButton>());
			Set(wnd, "buttonDelete", Button("DeleteButton", wnd.transform, wnd, "OnButtonDelete_Clicked", "profiles_btn_delete").gameObject.AddComponent<tk2dSpriteButton>());
			Button("OkButton", wnd.transform, wnd, "OnButtonOk_Clicked", "common_btn_ok");
			return wnd;
		}

		private static wqWindow BuildNewPlayerPanel(Transform parent)
		{
			NewPlayerPanel wnd = Window<NewPlayerPanel>("NewPlayerPanel", parent, "profiles_txt_enter_name");
			Set(wnd, "nameInput", Obj<tk2dUITextInput>("NameInput", wnd.transform));
			Button("OkButton", wnd.transform, wnd, "OnButtonOk_Clicked", "common_btn_ok");
			Set(wnd, "cancelButton", Button("CancelButton", wnd.transform, wnd, "OnButtonCancel_Clicked", "common_btn_cancel").gameObject.AddComponent<tk2dSpriteButton>());
			return wnd;
		}

		private static wqWindow BuildMessagePanel(Transform parent)
		{
			MessagePanel wnd = Window<MessagePanel>("MessagePanel", parent, null);
			Set(wnd, "textTitle", Label("Title", wnd.transform));
			Set(wnd, "textBody", Label("Body", wnd.transform));
			Button("OkButton", wnd.transform, wnd, "OnButtonClick_Ok", "common_btn_ok");
			return wnd;
		}

		internal static wqWindow BuildConfirmPanel(Transform parent)
		{
			ConfirmPanel wnd = Window<ConfirmPanel>("ConfirmPanel", parent, null);
			Set(wnd, "textTitle", Label("Title", wnd.transform));
			Set(wnd, "textBody", Label("Body", wnd.transform));
			Button("YesButton", wnd.transform, wnd, "OnButtonClick_Yes", "common_btn_yes");
			Button("NoButton", wnd.transform, wnd, "OnButtonClick_No", "common_btn_no");
			return wnd;
		}

		internal static wqWindow BuildSettingsPanel(Transform parent, wqWindowManager windows)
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

		internal static wqWindow BuildCreditsPanel(Transform parent)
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
		internal static wqWindow BuildComplexityPanel(Transform parent)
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
		internal static wqWindow BuildAchievementsPanel(Transform parent)
		{
			AchievementsPanel wnd = Window<AchievementsPanel>("AchievementsPanel", parent, "achievements_txt_header");
			tk2dSpriteCollectionData atlas = TrophiesAtlas();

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
		/// The trophies' sprites, earned and not ("_dis"), and the collectibles'.
		/// </summary>
		internal static tk2dSpriteCollectionData TrophiesAtlas()
		{
			return Atlas("TrophiesAtlas", TrophySprites.Concat(TrophySprites.Select(s => s + "_dis")).Concat(Collectibles).ToArray());
		}

		/// <summary>
		/// The collectibles' sprites in CollectionType order, so that a collection id names its sprite.
		/// </summary>
		internal static tk2dSpriteCollectionData CollectiblesAtlas()
		{
			return Atlas("CollectiblesAtlas", "shotgun", "binoculars", "bagpipes", "cork_helmet", "golden_plate_with_bridge",
				"glass_ball_with_gothic_cathedral", "key_to_the_city", "kilt", "knight's_helmet", "maltese_shield",
				"stone_with_Yorick's_face", "sword", "toothy_coral", "balmoral");
		}

		/// <summary>
		/// A trophy or collectible slot: pressing it sends OnButtonAchievement_Down, releasing it OnButtonAchievement_Up;
		/// its first child is the sprite.
		/// </summary>
		internal static AchievementElement Slot(string name, Transform parent, tk2dSpriteCollectionData atlas, float x, float y)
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
	}
}
