/*
 * Drives the main menu's windows through the console. These are the profiles list with its row
 * borders, delete and create limits, settings that apply at once and are saved only on Ok, the
 * difficulty chooser and the trophies window with its description popup. The last two tests give
 * the settings panel a slow show clip and call the window manager directly. They check what hiding
 * or showing during an animation or a backdrop fade does to the backdrop, the layer and which
 * clicks land. Each test starts at the menu with no profile.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	/// <summary>
	/// The main menu's windows: profiles, settings with credits, difficulty and trophies.
	/// </summary>
	public class MainMenuWindowsTests : GameTest
	{
		private string PlayerFile { get { return Path.Combine(DataDir, "player.dat"); } }

		/// <summary>
		/// Whether the selection border of the given zero-based row in the profiles panel is
		/// active.
		/// </summary>
		private bool BorderShown(int row)
		{
			return Find<PlayersPanel>("PlayersPanel").elementsBorders[row].activeSelf;
		}

		/// <summary>
		/// The first name goes through the new-player panel and then the profiles panel is opened;
		/// each further name is created from there.
		/// </summary>
		private void CreateProfiles(params string[] names)
		{
			Run("type NameInput " + names[0], "click OkButton", "click ProfilesButton");
			foreach (string name in names.Skip(1))
				Run("click CreateButton", "type NameInput " + name, "click OkButton");
		}

		[Fact]
		public void AClickBehindTheOpenWindowDoesNotReachTheMenu()
		{
			// While the name panel is open, clicks on menu buttons are absorbed, and the items
			// after the windows line hold no Play button.
			string look = Run("click PlayButton", "click CollectionsButton", "click SettingsButton", "look");
			Assert.Contains("windows: NewPlayerPanel", look);
			Assert.DoesNotContain("BottomPanel/PlayButton", look.Substring(look.IndexOf("items:")));
			// Once a profile exists, Play on that fresh profile leads to the first comic scene.
			Run("type NameInput Bob", "click OkButton", "click PlayButton", "wait 3");
			Assert.Equal("Comics01", Application.loadedLevelName);
		}

		[Fact]
		public void ProfilesAreListedSelectedCreatedDeletedAndSaved()
		{
			CreateProfiles("Bob", "Ann");
			// Clicking the first row selects that profile, and only row 0's border is shown.
			string look = Run("click PlayerRow1", "look");
			Assert.Contains("PlayerRow2: Ann", look);
			Assert.Contains("WelcomeLabel: Welcome, Bob", look);
			Assert.True(BorderShown(0));
			Assert.False(BorderShown(1));

			// Delete asks first, and No keeps both profiles.
			Assert.Contains("Body: Delete the profile Bob?", Run("click DeleteButton", "look"));
			Assert.Contains("windows: PlayersPanel", Run("click NoButton", "look"));
			Assert.Equal(2, Player.I.Ids.Count);

			// After Yes the remaining profile moves up to row 1 and becomes selected.
			look = Run("click DeleteButton", "click YesButton", "look");
			Assert.Contains("PlayerRow1: Ann", look);
			Assert.DoesNotContain("PlayerRow2", look);
			Assert.Equal("Ann", Player.I.SelectedId);
			Assert.True(BorderShown(0));

			Assert.Contains("windows: \n", Run("click OkButton", "look").Replace("\r", ""));
			// Ok closes the panel, and the saved file no longer holds the deleted name.
			Assert.DoesNotContain("Bob", File.ReadAllText(PlayerFile));
		}

		[Fact]
		public void TheLastProfileCannotBeDeleted()
		{
			CreateProfiles("Bob");
			// With a single profile the delete button is disabled and the console reports it as
			// not clickable.
			Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Find<tk2dSpriteButton>("DeleteButton").ButtonState);
			Assert.Contains("no active item: DeleteButton", Run("click DeleteButton"));
			Assert.Single(Player.I.Ids);
		}

		[Fact]
		public void ASeventhProfileCannotBeCreated()
		{
			// Six profiles fill every row, and the create button is then disabled.
			CreateProfiles("P1", "P2", "P3", "P4", "P5", "P6");
			Assert.Contains("PlayerRow6: P6", Run("look"));
			Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Find<tk2dSpriteButton>("CreateButton").ButtonState);
			Assert.Contains("no active item: CreateButton", Run("click CreateButton"));
			Assert.Equal(6, Player.I.Ids.Count);
		}

		[Fact]
		public void SettingsApplyAtOnceAreSavedAndDeclineRestoresThem()
		{
			Run("type NameInput Bob", "click OkButton", "click SettingsButton");
			// The sound button mutes, so its icon changes and the sound slider reads 0; the
			// toggles turn off fullscreen and the custom cursor.
			string look = Run("set SoundSlider 0.3", "set MusicSlider 0.25", "click SoundButton", "click FullscreenToggle", "click SystemCursorToggle", "look");
			Assert.Contains("button ICON MainMenu/WindowManager/SettingsPanel/SoundButton", look);
			Assert.Contains("slider 0.00 MainMenu/WindowManager/SettingsPanel/SoundSlider", look);
			// The music source's volume is the slider value times 0.7, here 0.25 × 0.7 = 0.175.
			Assert.Equal(0.25f * 0.7f, Find<AudioSource>("AudioManager").volume, 3);
			Assert.False(Screen.fullScreen);
			Assert.Null(Cursor.CurrentTexture);
			// Toggling again brings back the cursor texture from the project settings.
			Run("click SystemCursorToggle");
			Assert.Same(ProjectSettings.I.cursorTexture, Cursor.CurrentTexture);

			Assert.Contains("windows: CreditsPanel", Run("click CreditsButton", "look"));
			Assert.Contains("windows: SettingsPanel", Run("click OkButton", "look"));
			// The cursor toggle is clicked a third time, so the system cursor is on when Ok saves.
			Run("click SystemCursorToggle", "click OkButton");

			Restart();
			// Volumes are stored as whole percentages: 0.25 becomes 25, and the muted sound 0.
			Assert.Equal(0, Player.I.SoundVolume);
			Assert.Equal(25, Player.I.MusicVolume);
			Assert.False(Player.I.Fullscreen);
			Assert.True(Player.I.SystemCursor);

			// Decline undoes the unsaved slider and toggle changes, and the file still holds 25.
			Run("click SettingsButton", "set MusicSlider 0.8", "click FullscreenToggle", "click DeclineButton");
			Assert.Equal(25, Player.I.MusicVolume);
			Assert.False(Screen.fullScreen);
			Assert.Contains("\"musicVolume\":25,", File.ReadAllText(PlayerFile));
		}

		[Fact]
		public void DifficultyShowsHintsAndIsSavedOnlyOnOk()
		{
			Run("type NameInput Bob", "click OkButton", "click SettingsButton", "click ComplexityButton");
			// The current difficulty's button is disabled; a new profile starts on Normal.
			Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Find<tk2dSpriteButton>("NormalButton").ButtonState);
			Assert.Contains("InfoPanel/Text: Hard:", Run("hover HardButton", "look"));
			Assert.DoesNotContain("InfoPanel/Text", Run("out HardButton", "look"));

			// Choosing Hard disables its button and enables Normal again.
			Run("click HardButton");
			Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Find<tk2dSpriteButton>("HardButton").ButtonState);
			Assert.Equal(tk2dSpriteButton.eButtonState.kNormal, Find<tk2dSpriteButton>("NormalButton").ButtonState);
			// Cancel drops the choice, and the stored complexity stays 1.
			Assert.Contains("windows: SettingsPanel", Run("click CancelButton", "look"));
			Assert.Equal(1, PlayerProfile.I.data.ids["Bob"].complexity);

			// Ok saves the choice at once, with Easy stored as 0.
			Assert.Contains("windows: SettingsPanel", Run("click ComplexityButton", "click EasyButton", "click OkButton", "look"));
			Assert.Contains("\"complexity\":0,", File.ReadAllText(PlayerFile));
		}

		[Fact]
		public void TrophiesShowWhatTheProfileEarnedAndDescribeAPressedSlot()
		{
			Run("type NameInput Bob", "click OkButton");
			// The trophy is granted on the player before the window opens, so it shows as earned.
			Player.I.achievements[(int)AchievementType.Builder] = 1;
			Run("click TrophiesButton");
			AchievementElement top = Find<AchievementElement>("Trophy_Expert01"), builder = Find<AchievementElement>("Trophy_Builder");
			Assert.Equal("nastoyashiy_stroitel", builder.trophieSprite.CurrentSprite.name);
			// Trophy_Expert01 is not earned here and shows its own sprite.
			Assert.Equal("zolotoi_shotland_ostrov_dis_dis", top.trophieSprite.CurrentSprite.name);

			Transform description = GameObject.Find("AchievementDescription").transform;
			// Pressing the top slot puts the description 180 below it, and pressing the Builder
			// slot puts it 180 above.
			Assert.Contains("Description/Panel/Title: Golden Island", Run("press Trophy_Expert01", "look"));
			Assert.Equal(top.transform.position.y - 180, description.position.y);
			Assert.Contains("Description/Panel/Title: True Builder", Run("release Trophy_Expert01", "press Trophy_Builder", "look"));
			Assert.Equal(builder.transform.position.y + 180, description.position.y);
			// Releasing the pressed slot hides the description.
			Assert.DoesNotContain("Description/Panel/Title", Run("release Trophy_Builder", "look"));

			Assert.Contains("windows: \n", Run("click OkButton", "look").Replace("\r", ""));
		}

		/// <summary>
		/// The settings panel with a half-second show animation, as a scene's windows have (the
		/// stand-in's windows show at once); no click lands while a window shows or the backdrop
		/// fades, so the tests make the menu's window manager calls themselves.
		/// </summary>
		private wqWindowManager SlowSettings()
		{
			Run("type NameInput Bob", "click OkButton");
			GameObject go = new GameObject("SlowShowClip");
			// The object is activated only after the curve is set, so the clip component is
			// enabled with its half-second curve already in place.
			go.SetActive(false);
			go.AddComponent<wqCustomClip>().AlphaValue = new AnimationCurve { keys = new[] { new Keyframe { time = 0.5f, value = 1 } } };
			go.SetActive(true);
			wqWindowManager windows = MainMenuManager.Instance.windowManager;
			// SceneBuilder.Set writes the clip into the settings window's animShowClip field.
			Scenes.SceneBuilder.Set(windows.transform.Find("SettingsPanel").GetComponent<wqWindow>(), "animShowClip", go.GetComponent<wqCustomClip>());
			return windows;
		}

		[Fact]
		public void AWindowHiddenWhileItShowsIsHiddenWithItsBackdropAndGivesBackItsLayer()
		{
			wqWindowManager windows = SlowSettings();
			// Both ways of hiding are tried in turn, each 0.3 into the 0.5 show.
			foreach (System.Action hide in new System.Action[] { () => windows.HideWnd("SettingsPanel"), () => windows.HideAll() })
			{
				windows.ShowWnd("SettingsPanel");
				Run("wait 0.3");
				hide();
				string look = Run("wait 1", "look").Replace("\r", "");
				// No window is left listed and Play is the first item, so the backdrop no longer
				// blocks the menu.
				Assert.Contains("windows: \n", look);
				Assert.Contains("1. button MainMenu/BottomPanel/PlayButton", look);
			}
			windows.ShowWnd("SettingsPanel");
			// After those interrupted shows, a new show still puts the panel at z -100.
			Assert.Equal(-100f, windows.transform.Find("SettingsPanel").position.z);
		}

		[Fact]
		public void TheBackdropFollowsAWindowShownOrHiddenWhileItFades()
		{
			wqWindowManager windows = SlowSettings();
			// The menu shows the panel; it is then hidden and shown again 0.1 later, while the
			// backdrop is fading.
			Run("click SettingsButton");
			windows.HideWnd("SettingsPanel");
			Run("wait 0.1");
			windows.ShowWnd("SettingsPanel");
			string look = Run("wait 1", "look");
			Assert.Contains("windows: SettingsPanel", look);
			Assert.DoesNotContain("BottomPanel/PlayButton", look.Substring(look.IndexOf("items:")));
			// The backdrop ends at alpha 0.4 and still keeps the menu's buttons out of the items.
			Assert.Equal(0.4f, windows.shadow.GetComponent<tk2dSprite>().color.a);

			Run("click OkButton");
			// In the reverse order, shown and then hidden 0.1 later, the backdrop ends inactive
			// and Play can be clicked.
			windows.ShowWnd("SettingsPanel");
			Run("wait 0.1");
			windows.HideWnd("SettingsPanel");
			look = Run("wait 1", "look").Replace("\r", "");
			Assert.Contains("windows: \n", look);
			Assert.Contains("1. button MainMenu/BottomPanel/PlayButton", look);
			Assert.False(windows.shadow.activeSelf);
		}
	}
}
