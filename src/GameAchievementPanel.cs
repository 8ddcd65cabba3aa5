using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The trophy pop-up of the game scene. AchievementManager queues earned trophies and calls Show
	/// for the next one only while IsAnimate is false, so they appear one at a time. The panel
	/// child starts inactive; this component sits on its parent so its coroutine can run.
	/// </summary>
	public class GameAchievementPanel : MonoBehaviour
	{
		public GameObject panel;
		/// <summary>
		/// Trophy icon; set to OpenInLevel so it never shows the "_dis" sprite.
		/// </summary>
		public AchievementElement trophy;
		public tk2dTextMesh titleLabel;
		public tk2dTextMesh bodyLabel;

		/// <summary>
		/// Seconds the pop-up stays on screen.
		/// </summary>
		[SerializeField]
		private float showTime = 3f;

		private bool isAnimate = false;
		public bool IsAnimate { get { return isAnimate; } }

		private string strTitle = "";
		private string strBody = "";

		public void Show(AchievementType type)
		{
			isAnimate = true;

			trophy.Init(type);
			GameConsts.GetTrophyStrings(type, out strTitle, out strBody);
			titleLabel.text = LocalizationManager.GetLocalizedString(strTitle);
			titleLabel.Commit();
			bodyLabel.text = LocalizationManager.GetLocalizedString(strBody);
			bodyLabel.Commit();

			AudioManager.I.PlaySound(AudioClipId.sound_achievement_earn);
			StartCoroutine(IE_Show());
		}

		IEnumerator IE_Show()
		{
			panel.SetActive(true);
			yield return new WaitForSeconds(showTime);
			panel.SetActive(false);
			isAnimate = false;
		}
	}
}
