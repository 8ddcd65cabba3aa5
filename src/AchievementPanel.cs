/*
 * Keeps private references to an AchievementElement and a CollectorsElement, and its Start and
 * Update bodies are empty.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AchievementPanel : MonoBehaviour
    {
        private AchievementElement achievementElement;
        private CollectorsElement collectorsElement;
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
