/*
 * Shows the player's food, wood, stone and gem counts. It subscribes to the player's
 * resource-change event in Start, draws the current amounts at once, and unsubscribes on destroy.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ResourcesHavePanel : MonoBehaviour
    {
        public tk2dTextMesh valueFood;
        public tk2dTextMesh valueWood;
        public tk2dTextMesh valueStone;
        public tk2dTextMesh valueGem;

        void Start()
        {
            Player.Instance.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
            Handleevent_resourcesAmountChanged(Player.Instance.ResourcesHave);
        }

        void OnDestroy()
        {
            // The player singleton may already be gone during teardown, so the unsubscribe is
            // skipped then.
            if (Player.I != null)
                Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
        }

        void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {
            valueFood.text = obj.food.ToString();
            valueWood.text = obj.wood.ToString();
            valueStone.text = obj.stone.ToString();
            valueGem.text = obj.gem.ToString();
            // Each text mesh rebuilds only on Commit, which is called after all four texts are
            // set.
            valueFood.Commit();
            valueWood.Commit();
            valueStone.Commit();
            valueGem.Commit();
        }
        
        
    }
}
