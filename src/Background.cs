/*
 * Chooses the level background once, at Start, from Player.I.CurrentLevel. Each band of levels
 * sets the back sprite, the optional top sprite and the optional particle pack of one numbered
 * ground set, and null top sprites or packs are skipped. Levels below 14 use set 6, 14 to 26 use
 * set 7, 27 to 38 use set 8, 39 to 50 use set 9, and 51 to 60 use set 10, which has no particle
 * pack. Above 60 nothing is changed, so the sprite placed in the scene stays.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Background : MonoBehaviour {
        public tk2dSpriteCollectionData backAtlas; 
        /// <summary>
        /// Must be assigned, because it is set without the null check that topImageSprite gets.
        /// </summary>
        public tk2dBaseSprite backSprite;
        public tk2dBaseSprite topImageSprite;

        /// <summary>
        /// Scene particle objects, one each for sets 6 to 9; only the pack of the current band is
        /// activated.
        /// </summary>
        public GameObject m_ParticlesPack01;
        public GameObject m_ParticlesPack02;
        public GameObject m_ParticlesPack03;
        public GameObject m_ParticlesPack04;

	    void Start () 
        {
            // Example: level 27 fails the first two tests and lands in the third band, which gives
            // ground_8, ground_top_8 and pack 3.
            if(Player.I.CurrentLevel < 14)
            {
                backSprite.SetSprite(backAtlas, "ground_6");
                if (topImageSprite != null)
                {
                    topImageSprite.SetSprite(backAtlas, "ground_top_6");
                }
                if (m_ParticlesPack01 != null)
                {
                    m_ParticlesPack01.SetActive(true);
                }
            }
            else if (Player.I.CurrentLevel > 13 && Player.I.CurrentLevel < 27)
            {
			    backSprite.SetSprite(backAtlas, "ground_7"); 
                if (topImageSprite != null)
                {
                    topImageSprite.SetSprite(backAtlas, "ground_top_7");
                }
                if (m_ParticlesPack02 != null)
                {
                    m_ParticlesPack02.SetActive(true);
                }
            }
            else if (Player.I.CurrentLevel > 26 && Player.I.CurrentLevel < 39)
            {
			    backSprite.SetSprite(backAtlas, "ground_8"); 
                if (topImageSprite != null)
                {
                    topImageSprite.SetSprite(backAtlas, "ground_top_8");
                }
                if (m_ParticlesPack03 != null)
                {
                    m_ParticlesPack03.SetActive(true);
                }
            }
            else if (Player.I.CurrentLevel > 38 && Player.I.CurrentLevel <= 50)
            {
			    backSprite.SetSprite(backAtlas, "ground_9");
                if (topImageSprite != null)
                {
                    topImageSprite.SetSprite(backAtlas, "ground_top_9");
                }
                if (m_ParticlesPack04 != null)
                {
                    m_ParticlesPack04.SetActive(true);
                }
            }
            else if (Player.I.CurrentLevel > 50 && Player.I.CurrentLevel <= 60)
            {
			    // This band activates no particle pack.
			    backSprite.SetSprite(backAtlas, "ground_10");
                if (topImageSprite != null)
                {
                    topImageSprite.SetSprite(backAtlas, "ground_top_10");
                }
            }
	    }
    }
}
