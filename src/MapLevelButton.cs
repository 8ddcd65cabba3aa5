/*
 * Draws one level spot on the map from the player's progress. A locked level shows a plain spot,
 * and an unlocked level that isn't current shows a sprite chosen by its star count. The current
 * level shows the flag, the stars and the select effect. A click selects the level if it is
 * unlocked, then MetaMapManager.UpdateButtons is called so the shared OnMapButtonUpdate event can
 * redraw the buttons.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class MapLevelButton : MonoBehaviour
    {
        /// <summary>
        /// levelNum is 1-based, and levelStars is indexed with levelNum - 1.
        /// </summary>
        public int levelNum;
        public Collider btnCollider;
        public Renderer btnRenderer;

        public tk2dSpriteCollectionData mapButtonAtlas;
        public tk2dBaseSprite buttonSprite;
        public GameObject flag;
        public GameObject starsGroup;
        public GameObject road;

        public GameObject[] stars;

        private tk2dUIItem uiItem;

        // Use this for initialization
        void Start()
        {
            uiItem = gameObject.GetComponent<tk2dUIItem>();
            uiItem.OnClick += HandleOnClick;
            // Press and release only redraw the spot.
            uiItem.OnDown += HandleOnDown;
            uiItem.OnUp += HandleOnRelease;

            MetaMapManager.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
            HandleOnMapButtonUpdate();
        }

        void HandleOnRelease()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnDown()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnClick()
        {
            // Clicking a locked level leaves the current level unchanged but still triggers the
            // redraw.
            if (Player.Instance.MaxAvailableLevel >= levelNum)
            {
                Player.Instance.CurrentLevel = levelNum;
            }
            MetaMapManager.Instance.UpdateButtons();
        }

        public void HandleOnMapButtonUpdate()
        {
            Player player = Player.Instance;

            if (player.MaxAvailableLevel < levelNum)
            {
                buttonSprite.SetSprite(mapButtonAtlas, "spot_1");
                flag.SetActive(false);
                starsGroup.SetActive(false);
            }
            else
            {
                if (player.CurrentLevel != levelNum)
                {
                    // The star count picks the sprite: 3 or more gives spot_5, 2 gives spot_4, 1
                    // gives spot_3, and 0 or negative gives spot_2.
                    if (player.levelStars[levelNum - 1] >= 3)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
                    }
                    else if (player.levelStars[levelNum - 1] == 2)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
                    }
                    else if (player.levelStars[levelNum - 1] == 1)
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
                    }
                    else
                    {
                        buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                    }
                    flag.SetActive(false);
                    starsGroup.SetActive(false);
                }
                else
                {
                    // The shared select effect is moved and reparented to the current level's
                    // button, so it follows that button.
                    MetaMapManager.Instance.selectEffect.transform.position = transform.position;
                    MetaMapManager.Instance.selectEffect.transform.SetParent(gameObject.transform);

                    buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                    // Stars light up by index. With 2 stars and three star objects, indices 0 and
                    // 1 are on and index 2 is off.
                    for (int i = 0; i < stars.Length; ++i)
                    {
                        if (i < player.levelStars[levelNum - 1])
                        {
                            stars[i].SetActive(true);
                        }
                        else
                        {
                            stars[i].SetActive(false);
                        }
                    }
                    flag.SetActive(true);
                    // A negative count hides the whole group, while 0 shows the group with every
                    // star off.
                    if (player.levelStars[levelNum - 1] < 0)
                    {
                        starsGroup.SetActive(false);
                    }
                    else
                    {
                        starsGroup.SetActive(true);
                    }
                }
            }
        }
    }
}
