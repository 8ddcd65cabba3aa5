using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Runs the game scene's windows: the start panel when the level opens, the game panel and the
	/// start message after it, the finish panel when every task is done, the UI blocker the
	/// tutorials switch, and the fades out of the scene. Every move to another scene
	/// goes through the "Loader" scene, which loads Player.I.NextScene.
	/// </summary>
	public class GameGUIManager : wqLocalSingletonBehaviour<GameGUIManager>
	{
		public wqWindowManager windowManager;

		/// <summary>
		/// Full-screen catcher that keeps clicks off the map while a tutorial step shows; it starts
		/// inactive.
		/// </summary>
		[SerializeField]
		private GameObject uiBlocker;

		/// <summary>
		/// The in-game panel (tasks, timer, boosts, resources held, pause button); it starts
		/// inactive and is shown once the start panel is closed.
		/// </summary>
		[SerializeField]
		private GameObject gamePanel;

		/// <summary>
		/// Black sprite over the whole screen, faded in before the scene changes; it starts
		/// inactive.
		/// </summary>
		[SerializeField]
		private tk2dSprite shadowScene;

		/// <summary>
		/// The tasks can report completion more than once, so the finish panel is shown for the
		/// first report only.
		/// </summary>
		private bool isLevelFinished = false;

		void Start()
		{
			TaskManager.I.event_tasksCompleted += Handleevent_tasksCompleted;
			// The level opens with its goals; game time stays frozen until the start message is
			// confirmed.
			windowManager.ShowWnd("StartPanel", true, false, true);
		}

		public override void DoDestroy()
		{
			if (TaskManager.Inited)
			{
				TaskManager.I.event_tasksCompleted -= Handleevent_tasksCompleted;
			}
			base.DoDestroy();
		}

		/// <summary>
		/// Called when the start panel is closed: shows the game panel and the start message,
		/// whose OK button starts the game time.
		/// </summary>
		public void ShowGamePanel()
		{
			gamePanel.SetActive(true);
			windowManager.ShowWnd(windowManager.startMessage, true, false, true);
		}

		/// <summary>
		/// The game panel's pause button: game time stops and the pause panel opens; its Continue
		/// sets the time going again.
		/// </summary>
		public void OnButtonPause_Click()
		{
			AppTimer.I.gameTimeScale = 0;
			windowManager.ShowWnd("PausePanel", true, false, true);
		}

		public void UIBlockerSetActive(bool value)
		{
			uiBlocker.SetActive(value);
		}

		/// <summary>
		/// Reloads the game scene through the loader. The callers change the level (NextLevel or
		/// RestartLevel) just before or just after this call, before the fade ends, so the loaded
		/// level is the new current one. A move to another level (restart false) reports the level played, as
		/// the map does; a restart has already reported itself.
		/// </summary>
		public void MoveToGame(bool restart)
		{
			StartCoroutine(FadeOut("Game_temp", !restart));
		}

		public void MoveToMetaMap()
		{
			StartCoroutine(FadeOut("MetaMap", false));
		}

		public void MoveToMainMenu()
		{
			StartCoroutine(FadeOut("MainMenu", false));
		}

		/// <summary>
		/// Freezes the game, darkens the screen at 2 alpha per second (about 0.5 s), then loads
		/// the loader scene with sceneName as the next scene.
		/// </summary>
		private IEnumerator FadeOut(string sceneName, bool sendPlayingEvent)
		{
			AppTimer.I.gameTimeScale = 0;

			Color col = new Color(0f, 0f, 0f, 0f);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			while (col.a < 1f)
			{
				shadowScene.color = col;
				col.a = Mathf.Min(1f, col.a + 2f * Time.deltaTime);
				yield return 0;
			}

			if (sendPlayingEvent)
			{
				AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
			}

			Player.I.NextScene = sceneName;
			Application.LoadLevel("Loader");
		}

		/// <summary>
		/// Every task is done: game time stops, so the timer keeps the stars earned, and the finish
		/// panel opens.
		/// </summary>
		private void Handleevent_tasksCompleted()
		{
			if (isLevelFinished)
			{
				return;
			}
			isLevelFinished = true;

			AppTimer.I.gameTimeScale = 0;
			AudioManager.I.PlaySound(AudioClipId.sound_mission_completed);
			windowManager.ShowWnd("FinishPanel", true, false, true);
		}
	}
}
