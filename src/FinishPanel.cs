/*
 * Drives the end-of-level panel. When it starts showing, it picks a button set by star count,
 * fills and centers the earned trophies, lays out the found collection items through FindItem, and
 * saves level data. When the show finishes, it reports the star result to analytics and reveals
 * the stars one at a time in a coroutine. The two button handlers hide the panel and then either
 * advance to the next level or restart the current one. The fields i and counter are shared by the
 * trophy loop and the star coroutine, while FindItem reads achievmentsOpen and achievmentEnabled,
 * which no method here fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Albelia.AnalyticsCore;

namespace TimeManagerEngine {

/// <summary>
/// FindItem expects collectionGroup to have at least three children, each with a tk2dSprite under
/// its first child, and it expects trophiesGroup to have at least three children it can hide by
/// index.
/// </summary>
public class FinishPanel : wqWindowCustomClip {

	#region Fields

	/// <summary>
	/// Active when fewer than three stars were earned, while buttonGroupExpert is active at three
	/// or more, so exactly one of the two is on after OnStartShow.
	/// </summary>
	public GameObject buttonGroupNormal;
	public GameObject buttonGroupExpert;
	public GameObject trophiesGroup;
	public GameObject collectionGroup;
	/// <summary>
	/// Revealed by IE_ShowStars in index order, so it needs at least as many entries as the star
	/// count.
	/// </summary>
	public GameObject[] stars;
	/// <summary>
	/// Slots are filled in order from AchievementManager.I.earnedList, and slots past the earned
	/// count are hidden.
	/// </summary>
	public AchievementElement[] trophies;
	public ObjectsManager objectsManager;
	public GameObject CollectionFind;
	/// <summary>
	/// Only a default, since OnStartShow replaces it with the absolute local x of trophies[0]
	/// before it is read.
	/// </summary>
	float trophiesOffsetX = 160f;
	/// <summary>
	/// Scratch copy of trophiesGroup's local position; Vector3 is a value type, so the edited copy
	/// must be assigned back to take effect.
	/// </summary>
	Vector3 pos = Vector3.zero;
	/// <summary>
	/// Only its Count is read here, and that count picks the layout branch in FindItem.
	/// </summary>
	public List<AchievementType> achievmentsOpen = new List<AchievementType>();
	/// <summary>
	/// i is the index of the trophy loop in OnStartShow and later of the star coroutine, which
	/// resets it to 0 first; counter counts the trophies shown.
	/// </summary>
	int i, counter;
	/// <summary>
	/// FindItem's first block needs this true and its one-achievement block needs it false, while
	/// the other blocks ignore it.
	/// </summary>
	public bool achievmentEnabled = false;
	public int countAchievment = 0;

	#endregion


	#region Overrided methods

	/// <summary>
	/// Order matters here: FindItem runs after the trophy centering and may replace that position,
	/// and level data is saved after all the layout work.
	/// </summary>
	protected override void OnStartShow() {
		base.OnStartShow();

			buttonGroupNormal.SetActive(Player.Instance.currStarsAmount < 3);
			buttonGroupExpert.SetActive(Player.Instance.currStarsAmount >= 3);

			// Spacing is taken from the first slot's distance to the group origin, so a slot at x
			// = -160 gives an offset of 160.
			trophiesOffsetX = Mathf.Abs(trophies[0].transform.localPosition.x);
			counter = 0;
			// Every slot is either initialized and shown or hidden, so no trophy from a previous
			// showing stays visible; counter ends as the smaller of the earned count and
			// trophies.Length.
			for (i = 0; i < trophies.Length; i++) {
				if(i < AchievementManager.I.earnedList.Count) {
					trophies[i].Init(AchievementManager.I.earnedList[i]);
					trophies[i].gameObject.SetActive(true);
					counter++;
				}
				else {
					trophies[i].gameObject.SetActive(false);
				}
			}

			pos = trophiesGroup.transform.localPosition;
			// Recenters a partly filled row: with an offset of 160, one trophy shifts the group
			// right by 160 and two trophies by 80, while three or more leave it unchanged.
			if(counter == 1) {
				pos.x += trophiesOffsetX;
			}
			if(counter == 2) {
				pos.x += trophiesOffsetX / 2f;
			}
			// Writes the shifted copy back; any later assignment to
			// trophiesGroup.transform.position in FindItem replaces this x shift, because that
			// sets the world position outright.
			trophiesGroup.transform.localPosition = pos;
		FindItem();
			Player.I.SaveLevelData();
	}

		/// <summary>
		/// Empties achievmentsOpen, whose Count decides FindItem's layout; no other method here
		/// removes entries.
		/// </summary>
		void OnAwake()
		{
			achievmentsOpen.Clear();
		}

		/// <summary>
		/// Sends the level and star count as one string, so level 5 with 2 stars becomes the prefix
		/// followed by "5 - 2", and then starts the star reveal.
		/// </summary>
		protected override void OnFinishShow() {
		base.OnFinishShow();

		AnalyticsEvents.SendEvent(AnalyticsEvents.m_LevelStars + Player.I.CurrentLevel + " - " + Player.I.currStarsAmount);

		StartCoroutine(IE_ShowStars());
	}
		#endregion

	
		#region Main methods

		/// <summary>
		/// Hides this window, returns to the game with false, then loads the next level; unlike
		/// restart, it sends no analytics event.
		/// </summary>
		public void OnButtonContinue_Click() {
		GameGUIManager.Instance.windowManager.HideWnd(this, true);
		GameGUIManager.Instance.MoveToGame(false);
		LevelDataManager.Instance.NextLevel();
	}

	public void OnButtonRestart_Click() {
		// Logs the restart with the current level number before the panel is hidden and the level
		// is reset.
		AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel); 
		GameGUIManager.Instance.windowManager.HideWnd(this, true);
		GameGUIManager.Instance.MoveToGame(true);
		LevelDataManager.Instance.RestartLevel();
	}

	#endregion


	#region Show stars

	/// <summary>
	/// Shows one star every 0.2 seconds, with the first appearing after an initial wait, so three
	/// stars finish at 0.6 seconds. It only activates stars and never hides those at or above
	/// currStarsAmount, and because it reuses field i, it must not run alongside the trophy loop.
	/// </summary>
	IEnumerator IE_ShowStars() {
		i = 0;
		while(i < Player.Instance.currStarsAmount) {
			yield return new WaitForSeconds(0.2f);
			stars[i].SetActive(true);
			i++;
		}
	} 
	#endregion

		/// <summary>
		/// Places trophiesGroup and collectionGroup at fixed world positions and fills up to three
		/// collection slots, choosing the layout from the number of found items and
		/// achievmentsOpen.Count. The blocks are separate ifs rather than else-ifs, so several can
		/// run in one call and later ones overwrite earlier positions. SetActive(false) calls
		/// accumulate, because nothing in this method reactivates an object.
		/// </summary>
		public void FindItem()
		{
		// Sprite ids for the found items; every SetSprite below indexes this list directly, so it
		// must hold as many entries as the chosen branch reads, up to three.
		List<int> list = ObjectsManager.I.collectionItemList;
		// Each slot shows its item through the tk2dSprite found under the slot's first child.
		Transform first = collectionGroup.transform.GetChild(0);
		Transform second = collectionGroup.transform.GetChild(1);
		Transform third = collectionGroup.transform.GetChild(2);
		int findCollectItems = ObjectsManager.I.findCollectItems;

		// Here only found-item counts 1 to 3 have cases, and only an achievmentsOpen.Count of 2 or
		// more has branches; other combinations pass through this block untouched.
		if(findCollectItems > 0 && achievmentEnabled == true) // если ачивименты открыты
		{
			switch(findCollectItems)
			{
			case 1:
				if(achievmentsOpen.Count == 2)
				{
					//показатьcollection
					collectionGroup.transform.position = new Vector3(131,0);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					//position trophy
					trophiesGroup.transform.position =  new Vector3(413, -163);
					//отключить 2 и 3 элемент collection
					second.gameObject.SetActive(false);
					third.gameObject.SetActive(false);
					//отключить 2 и 3 элемент achievment
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
				}
				if(achievmentsOpen.Count == 3)
				{
					collectionGroup.transform.position = new Vector3(10,0);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					trophiesGroup.transform.position =  new Vector3(269, -163);
					//отключить 2 и 3 элемент collection
					second.gameObject.SetActive(false);
					third.gameObject.SetActive(false);
					//отключить 3 элемент achievment
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				// With four or more achievements, the first slot is hidden and the single item
				// goes into the second slot, so it sits in the middle of the row.
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position =  new Vector3(8, -145);
					collectionGroup.transform.position = new Vector3(-15,-186);
					first.gameObject.SetActive(false);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				break;
			case 2:
				if(achievmentsOpen.Count == 2)
				{
					collectionGroup.transform.position = new Vector3(-15,-6);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.gameObject.SetActive(false);

					trophiesGroup.transform.position =new Vector3(42,-161); 
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 3)
				{
					trophiesGroup.transform.position = new Vector3(137,-130);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);

					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);

					third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);

					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);

					third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				break;
			case 3:
				// All three slots are filled, and only the trophy position and the number of
				// hidden trophy children change with the achievement count.
				if(achievmentsOpen.Count == 2)
				{
					collectionGroup.transform.position = new Vector3(11,1);
					trophiesGroup.transform.position = new Vector3(288,-365);
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
				}
				if(achievmentsOpen.Count == 3)
				{
					collectionGroup.transform.position = new Vector3(11,1);
					trophiesGroup.transform.position = new Vector3(157,-365);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);
					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				break;
			}


		}
		//ачивименты закрыты
		if(findCollectItems > 0 && achievmentEnabled == false && achievmentsOpen.Count == 1)
		{
				// Reached only when achievmentEnabled is false and exactly one achievement is
				// open, and no trophy children are hidden here. Counts 3, 4 and 5 give the same
				// layout because only three slots exist, so a fourth or fifth found item gets no
				// slot.
				switch(findCollectItems)
				{
				case 1:

						trophiesGroup.transform.position = new Vector3(404,-181);
						collectionGroup.transform.position = new Vector3(95,1);
						first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
						second.gameObject.SetActive(false);
						third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");

					break;
				case 2:
						trophiesGroup.transform.position = new Vector3(264,-79);
						collectionGroup.transform.position = new Vector3(114,-37);
						first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
						third.gameObject.SetActive(false);
					Debug.Log("PUNKT 2");

					break;
				case 3:
						collectionGroup.transform.position = new Vector3(-32,-109);
						first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
						second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
						third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
						trophiesGroup.transform.position = new Vector3(264,-79);
					Debug.Log("PUNKT 3");
					break;
				case 4:

						collectionGroup.transform.position = new Vector3(-32,-109);
						first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
						second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
						third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
						trophiesGroup.transform.position = new Vector3(264,-79);
					Debug.Log("PUNKT 3");
					break;
				case 5:

						collectionGroup.transform.position = new Vector3(-32,-109);
						first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
						second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
						third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
						trophiesGroup.transform.position = new Vector3(264,-79);
					Debug.Log("PUNKT 3");
					break;
				}
		}

		// With no open achievements, only the collection row moves and trophiesGroup keeps
		// wherever OnStartShow left it. Counts 3 to 5 fill all three slots at the origin, and a
		// count above 5 matches no case and leaves the slots as they are.
		if(findCollectItems > 0 && achievmentsOpen.Count == 0)
		{
					switch(findCollectItems)
					{
					case 1:
							collectionGroup.transform.position = new Vector3(260,8);
							first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
							second.gameObject.SetActive(false);
							third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
						break;
					case 2:
							collectionGroup.transform.position = new Vector3(111,0);
							first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
							second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
							third.gameObject.SetActive(false);
					Debug.Log("PUNKT 2");
						break;
					case 3:
							collectionGroup.transform.position = new Vector3(0,0);
							first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
							second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
							third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 3");
						break;
					case 4:
							collectionGroup.transform.position = new Vector3(0,0);
							first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
							second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
							third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 3");
						break;
					case 5:
							collectionGroup.transform.position = new Vector3(0,0);
							first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
							second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
							third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 3");
						break;

			}
		}


		// With nothing found, only the trophy row is placed, all at y -172: one achievement at x
		// 252, two at 132, and three or more at 14. With none, the last block hides both groups.
		if(findCollectItems <= 0)
		{
				if(achievmentsOpen.Count == 1)
				{
					trophiesGroup.transform.position = new Vector3(252,-172);
				}
				if(achievmentsOpen.Count == 2)
				{
					trophiesGroup.transform.position = new Vector3(132,-172);
				}
				if(achievmentsOpen.Count == 3)
				{
					trophiesGroup.transform.position = new Vector3(14,-172);
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position = new Vector3(14,-172);
				}
		}
		// This block runs after the first block and overwrites its result when the two overlap,
		// so layout changes for two or more open achievements belong here.
		if(findCollectItems > 0 && achievmentsOpen.Count >= 2) // если ачивименты открыты
		{
			// Trace for one found item, achievmentEnabled true and two open achievements. The
			// first block puts the collection at (131,0) and the trophies at (413,-163) and hides
			// trophy children 1 and 2. This block then moves them to (10,0) and (269,-163) and
			// hides child 2, so child 1 stays hidden from the first block.
			switch(findCollectItems)
			{
			case 1:
				if(achievmentsOpen.Count == 1)
				{
					//показатьcollection
					collectionGroup.transform.position = new Vector3(131,0);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					//position trophy
					trophiesGroup.transform.position =  new Vector3(413, -163);
					//отключить 2 и 3 элемент collection
					second.gameObject.SetActive(false);
					third.gameObject.SetActive(false);
					//отключить 2 и 3 элемент achievment
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);

				}
				if(achievmentsOpen.Count == 2)
				{
					//показатьcollection
					collectionGroup.transform.position = new Vector3(10,0);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					//position trophy
					trophiesGroup.transform.position =  new Vector3(269, -163);
					//отключить 2 и 3 элемент collection
					second.gameObject.SetActive(false);
					third.gameObject.SetActive(false);
					//отключить 3 элемент achievment
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
				}
				//если 3 achievment или 4 сделать position
				if(achievmentsOpen.Count == 3)
				{
					trophiesGroup.transform.position =  new Vector3(8, -145);
					collectionGroup.transform.position = new Vector3(-15,-186);
					first.gameObject.SetActive(false);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					third.gameObject.SetActive(false);
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position =  new Vector3(8, -145);
					collectionGroup.transform.position = new Vector3(-15,-186);
					first.gameObject.SetActive(false);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					third.gameObject.SetActive(false);
				}
				break;
			case 2:
				if(achievmentsOpen.Count == 1)
				{
					collectionGroup.transform.position = new Vector3(-315,-6);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.gameObject.SetActive(false);
					//отключить 2 и 3 элемент achievment
					trophiesGroup.transform.position =new Vector3(42,-161); 
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 2)
				{
					
					trophiesGroup.transform.position = new Vector3(137,-130);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);

					third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 3)
				{
					trophiesGroup.transform.position = new Vector3(137,-130);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);

					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);

					third.gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}

				break;
			case 3:
				if(achievmentsOpen.Count == 1)
				{
					collectionGroup.transform.position = new Vector3(-315,-6);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.gameObject.SetActive(false);
					trophiesGroup.transform.position = new Vector3(42,-161);
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 2)
				{
					trophiesGroup.transform.position = new Vector3(157,-365);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					collectionGroup.transform.position = new Vector3(11,1);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 3)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);
					collectionGroup.transform.position = new Vector3(10,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);
					collectionGroup.transform.position = new Vector3(10,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}


				break;

			// Four found items have a case here but not in the first block, and as elsewhere at
			// most three slots are filled, so the fourth item is not shown.
			case 4:
				if(achievmentsOpen.Count == 1)
				{
					collectionGroup.transform.position = new Vector3(-315,-6);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.gameObject.SetActive(false);
					trophiesGroup.transform.position = new Vector3(42,-161);
					trophiesGroup.transform.GetChild(1).gameObject.SetActive(false);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 2)
				{
					collectionGroup.transform.position = new Vector3(11,1);
					trophiesGroup.transform.position = new Vector3(157,-365);
					trophiesGroup.transform.GetChild(2).gameObject.SetActive(false);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count == 3)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);
					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				if(achievmentsOpen.Count >= 4)
				{
					trophiesGroup.transform.position = new Vector3(18,-120);
					collectionGroup.transform.position = new Vector3(118,-154);
					first.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[0]);
					second.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[1]);
					third.GetChild(0).GetComponentInChildren<tk2dSprite>().SetSprite(list[2]);
					Debug.Log("PUNKT 1");
				}
				break;
			}


		}

		//в никаких
		if(findCollectItems <= 0 && achievmentsOpen.Count == 0)
		{
				// With nothing found and no open achievements, both rows are hidden, and nothing
				// in this method turns them back on.
				trophiesGroup.SetActive(false);
				collectionGroup.SetActive(false);
		}
		
	}
}
}
