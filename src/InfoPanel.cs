using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// One hint panel above a map or collection object: a title, the resources the next action
	/// needs and the resources it gives. InfoPanelManager keeps several of them, one per count of
	/// needed kinds, so panel N has N need slots. Labels are localization ids; an empty give label
	/// hides the give row.
	/// </summary>
	public class InfoPanel : MonoBehaviour
	{
		public tk2dTextMesh titleText;
		public tk2dTextMesh needText;
		public tk2dTextMesh giveText;

		/// <summary>
		/// Icon and amount slots, filled in resource order; unused slots are hidden.
		/// </summary>
		public GameIconView[] needIcons;
		public tk2dTextMesh[] needValues;
		public GameIconView[] giveIcons;
		public tk2dTextMesh[] giveValues;

		public void Show(string title, string needLabel, string giveLabel, ResourcesAmount resNeed, ResourcesAmount resGive)
		{
			titleText.text = LocalizationManager.GetLocalizedString(title);
			titleText.Commit();

			needText.text = LocalizationManager.GetLocalizedString(needLabel);
			needText.Commit();
			FillSlots(needIcons, needValues, resNeed);

			if (string.IsNullOrEmpty(giveLabel))
			{
				giveText.text = "";
				giveText.Commit();
				FillSlots(giveIcons, giveValues, new ResourcesAmount());
			}
			else
			{
				giveText.text = LocalizationManager.GetLocalizedString(giveLabel);
				giveText.Commit();
				FillSlots(giveIcons, giveValues, resGive);
			}

			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Puts each resource kind with a positive amount into the next slot, e.g. 5 wood and 3
		/// stone fill slot 0 with wood and slot 1 with stone. Kinds beyond the slot count are not
		/// shown.
		/// </summary>
		void FillSlots(GameIconView[] icons, tk2dTextMesh[] values, ResourcesAmount res)
		{
			int slot = 0;
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex && slot < icons.Length; i++)
			{
				if (res[i] > 0)
				{
					icons[slot].gameObject.SetActive(true);
					icons[slot].SetIcon((ResourceType)i);
					values[slot].gameObject.SetActive(true);
					values[slot].text = res[i].ToString();
					values[slot].Commit();
					slot++;
				}
			}
			for (; slot < icons.Length; slot++)
			{
				icons[slot].gameObject.SetActive(false);
				values[slot].gameObject.SetActive(false);
			}
		}
	}
}
