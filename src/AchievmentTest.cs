using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Inspector trigger: ticking open once calls OpenAchievementTest with numb on the next frame.
    /// </summary>
    public class AchievmentTest : MonoBehaviour
    {
        AchievementManager achievementManager;
        public bool open;
        public int numb;
        void Start()
        {
            // Requires an AchievementManager on the same GameObject, or Update throws once open is
            // set.
            achievementManager = GetComponent<AchievementManager>();
        }

        // Update is called once per frame
        void Update()
        {
            if(open)
            {
                achievementManager.OpenAchievementTest(numb);
                // Reset so the call runs exactly once per tick of the flag.
                open = false;
            }
        }
    }
}
