/*
 * Market building that decodes a sell and a buy resource from its level data, shows each with an
 * icon and a count, and makes its lights flicker at random. ShowInfoPanel colours each count by
 * whether the player has enough of that resource. It also keeps the trade panel below the anchor
 * line that Start takes from the parent ObjectsManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Hall : BaseBuilding
	{
		public tk2dTextMesh lbl_title;

		//sell
		public GameIconView icon_from;
		public tk2dTextMesh lbl_from;
		//buy
		public GameIconView icon_to;
		public tk2dTextMesh lbl_to;

		public ResourcesAmount res_from;
		public ResourcesAmount res_to;

		public ResourceType type_from;
		public ResourceType type_to;

		public GameObject tradePanel;
		public Color enoughColor;
		public Color notEnoughColor;
		
		/// <summary>
		/// After Init, each light toggles itself on a random 5 to 15 second schedule.
		/// </summary>
		public List<GameObject> lights;

		private const float MinTimeToToggleLight = 5;
		private const float MaxTimeToToggleLight = 15;
		
		public Transform TopPanelLine;

		public override void Init (ObjectType objType)
		{
			
			base.Init (objType);

			// Each light starts randomly on or off; ToggleLight then keeps rescheduling itself,
			// and a null entry ends its own chain.
			lights.ForEach(a =>
			{
				ToggleLight(a, Random.value < 0.5f);
			});

			// Both values pack type*1000 + count, e.g. 2030 means resource type 2 with amount 30.
			type_from = (ResourceType)(additionalInfo_1 / 1000);
			int fromCount = additionalInfo_1 % 1000;
			type_to = (ResourceType) (additionalInfo_2 / 1000);
			int toCount = additionalInfo_2 % 1000;

			lbl_title.text = LocalizationManager.GetLocalizedString("game_hnt_market");
			lbl_title.Commit();
			
			icon_from.SetIcon(type_from);
			lbl_from.text = fromCount.ToString();
			lbl_from.Commit();
			res_from = new ResourcesAmount();
			res_from[type_from] = fromCount;

			icon_to.SetIcon(type_to);
			lbl_to.text = toCount.ToString();
			lbl_to.Commit();
			res_to = new ResourcesAmount();
			res_to[type_to] = toCount;

		}
		
		private void Start()
		{
			// The parent must carry an ObjectsManager; its AnchorLine is the upper limit used by
			// ShowInfoPanel.
			TopPanelLine = transform.parent.GetComponent<ObjectsManager>().AnchorLine;
		}

		private void ToggleLight(GameObject light, bool isEnabled)
		{
			if(light == null)
				return;
			
			light.SetActive(isEnabled);
			
			// After the delay, the scheduled lambda flips the light and schedules the next flip,
			// so each light keeps alternating.
			Schedule.Action(() => 
				ToggleLight(light, !isEnabled),
				Random.Range(MinTimeToToggleLight, MaxTimeToToggleLight));
		}

		public void ShowInfoPanel()
		{
			Debug.Log("  !!!fdsfds!!!!");
			if (Player.I.ResourcesHave[type_from] >= res_from[type_from])
			{
				lbl_from.color = enoughColor;
			}
			else
			{
				lbl_from.color = notEnoughColor;
			}
			
			if (Player.I.ResourcesHave[type_to] >= res_to[type_to])
			{
				lbl_to.color = enoughColor;
			}
			else
			{
				lbl_to.color = notEnoughColor;
			}
			
			tradePanel.SetActive(true);

			// Keeps the panel at least 150 units below the anchor line, e.g. a panel at y 900 with
			// the line at 1000 moves to y 850; z becomes 0 because the two-argument Vector3
			// constructor is used.
			if (tradePanel.transform.position.y + 150 > TopPanelLine.position.y)
			{
				tradePanel.transform.position = new Vector3(tradePanel.transform.position.x, TopPanelLine.position.y - 150);
			}

		}
		
		public void HideInfoPanel()
		{
			tradePanel.SetActive(false);
		}
	}
}
