/*
 * Holds references to an achievement element and a finish panel. Its private Show reads
 * ObjectsManager's collection item list and disables the achievement element when achievmentPanel
 * is set.
 */
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectorsElement : MonoBehaviour
    {
        public AchievementElement achievmentelement;
        public FinishPanel finishPanel;
        private tk2dUIItem icon;
        public bool achievmentPanel;
        void Start()
        {
            
        }

        void Update()
        {
            
        }

        void Show()
        {
            var collectionObject = ObjectsManager.I.collectionItemList;
            if(achievmentPanel)
            {
                achievmentelement.enabled = false;
            }
        }
    }
}
