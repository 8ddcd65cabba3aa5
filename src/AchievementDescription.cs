/*
 * Shows one shared tooltip panel that describes an achievement or a collection item. Each Show
 * overload fills the title and body labels with localized text, moves this object beside the
 * pressed element and activates the panel. Hide only deactivates the panel. AchievementElement
 * calls these through Instance on button press and release.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AchievementDescription : wqLocalSingletonBehaviour<AchievementDescription>
    {
        private Vector3 targetPos = Vector3.zero;

        const float ACHIEVEMENT_DESCRIPTION_Y_OFFSET = 180;

        public tk2dTextMesh titleLabel;
        public tk2dTextMesh bodyLabel;
        public GameObject panel;

        private string strTitle = "";
        private string strBody = "";
        public void Show(AchievementElement targetObj, float offsetDirection)
        {
            // Fills strTitle and strBody with localization keys for the trophy type; both fields
            // are overwritten on every call.
            GameConsts.GetTrophyStrings(targetObj.type, out strTitle, out strBody);
            titleLabel.text = LocalizationManager.GetLocalizedString(strTitle);			titleLabel.Commit();
            bodyLabel.text = LocalizationManager.GetLocalizedString(strBody);
            if (targetObj.type == AchievementType.TakeResource1000)
            {
                string resources = Player.I.AmountResourcesCollected.ToString();
                // A thousands comma is put before the last three digits only when the localized
                // text already uses commas, so 1500 becomes "1,500" and 12500 "12,500".
                if ((resources.Length>3) && (bodyLabel.text.Contains(",")))
                {
                    resources = resources.Insert(resources.Length - 3, ",");
                }
            // Replace swaps every "(0" in the text, so a body with no "(0" stays as it was; the
            // Commit below runs after this, so the count is included.
            bodyLabel.text = bodyLabel.text.Replace("(0", "(" + resources);
            }
            bodyLabel.Commit();

            targetPos = targetObj.transform.position;
            // Keeps this object's own z, so only x and y follow the target.
            targetPos.z = this.transform.position.z;
            // offsetDirection picks the side: with 1 the panel sits 180 units above the element,
            // with -1 it sits 180 units below.
            targetPos.y += offsetDirection * ACHIEVEMENT_DESCRIPTION_Y_OFFSET;
            this.transform.position = targetPos;

            panel.SetActive(true);
        }

        public void Show(AchievementElement targetObj, string titleKey, string descriptionKey, float offsetDirection, Transform anchor, bool finishPanelPosition)
        {
            titleLabel.text = LocalizationManager.GetLocalizedString(titleKey);
            titleLabel.Commit();
            bodyLabel.text = LocalizationManager.GetLocalizedString(descriptionKey);
            bodyLabel.Commit();

            targetPos = anchor.position;
            targetPos.z = this.transform.position.z;
            if (!finishPanelPosition)
            {
                targetPos.y += offsetDirection * ACHIEVEMENT_DESCRIPTION_Y_OFFSET;
            }
            else
            {
                // Finish-panel placement ignores offsetDirection and sets world y to 0, keeping
                // the anchor's x.
                targetPos.y = 0;
            }
            this.transform.position = targetPos;

            panel.SetActive(true);
        }


        public void Hide()
        {
            panel.SetActive(false);
        }
    }
}
