/*
 * Shows an upgrade badge on a building whose available action is an upgrade. The badge sprite
 * changes by whether the upgrade can currently be done, and is rechecked on every resource change.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class UpgradeableBuilding : MonoBehaviour
    {
        [SerializeField]
        tk2dSprite upgradeableIcon;
        BaseBuilding curBuilding;
        void Start()
        {
            curBuilding = GetComponent<BaseBuilding>();
            // Without a BaseBuilding on the same object, the badge is left as it is.
            if (curBuilding == null)
                return;
            // Buildings that cannot be upgraded hide the badge and never subscribe, so OnDestroy's
            // removal does nothing for them.
            if (GameLogicManager.I.GetAvailableAction(curBuilding, true) != ActionType.Act_Obj_Upgrade)
            {
                upgradeableIcon.gameObject.SetActive(false);
                return;
            }
            upgradeableIcon.gameObject.SetActive(true);
            Player.I.event_resourcesAmountChanged += UpdateIcon;
            UpdateIcon(Player.I.ResourcesHave);
        }
        void UpdateIcon(ResourcesAmount amount)
        {
            upgradeableIcon.SetSprite(GameLogicManager.I.CheckIfActionCanBeDone(ActionType.Act_Obj_Upgrade, curBuilding) ? "building_enough_resources_to_upgrade" : "building_not_enough_resources_to_upgrade");
        }
        void OnDestroy()
        {
            if (Player.I != null)
            {
                Player.I.event_resourcesAmountChanged -= UpdateIcon;
            }
        }
    }
}
