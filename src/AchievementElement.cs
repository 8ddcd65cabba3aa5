/*
 * Drives one achievement or collection-item icon. It picks the icon's sprite from its type and the
 * player's progress, reports shown achievements to an optional FinishPanel, and opens or closes
 * the shared AchievementDescription tooltip on press and release. UpdateGraphics runs on every
 * OnEnable and on Init. Each run that has a finishPanel passes the type through AchievmentCheck,
 * which skips its first call per element. Collection items are told apart by the name of the first
 * child's current sprite, and that name also selects the localization keys for their tooltip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    
    public class AchievementElement : MonoBehaviour
    {
        /// <summary>
        /// Sign of the tooltip's vertical offset: with 1 the tooltip sits 180 units above this
        /// element, with -1 below; it is not used for finish-panel placement.
        /// </summary>
        public float offsetDirection = 1;

        public AchievementType type;
        public tk2dSpriteCollectionData trophieAtlas;
        public tk2dBaseSprite trophieSprite;
        public FinishPanel finishPanel;
        /// <summary>
        /// For collection items, true anchors the tooltip on this transform at world y 0; false
        /// anchors it on the first child with the usual offset.
        /// </summary>
        public bool FinishPanelPosition;
        /// <summary>
        /// When true, the sprite never gets the "_dis" suffix, whatever the player's progress.
        /// </summary>
        public bool OpenInLevel;
        /// <summary>
        /// When true, UpdateGraphics leaves the sprite untouched and never reports to finishPanel.
        /// </summary>
        public bool CollectionItem;

        /// <summary>
        /// Either "" or "_dis", appended to every trophy sprite name chosen in UpdateGraphics.
        /// </summary>
        private string suffix = "";
        /// <summary>
        /// Sprite names that mark this element as a collection item; only names listed here let the
        /// tooltip use getTitle and getDescription.
        /// </summary>
        private List<string> collitemName = new List<string>();
        /// <summary>
        /// Number of AchievmentCheck calls on this element; the first call only increments it.
        /// </summary>
        private int checkCount=0;

         void Awake()
        {
            // Awake runs once per instance before OnEnable, so the list is complete before any
            // press can reach CollectionItemCheck.
            collitemName.Clear();
            collitemName.Add("balmoral");
            collitemName.Add("bagpipes");
            collitemName.Add("binoculars");
            collitemName.Add("cork_helmet");
            collitemName.Add("kilt");
            collitemName.Add("shotgun");
            collitemName.Add("sword");
            collitemName.Add("toothy_coral");
            collitemName.Add("maltese_shield");
            collitemName.Add("knight's_helmet");
            collitemName.Add("stone_with_Yorick's_face");
            collitemName.Add("golden_plate_with_bridge");
            collitemName.Add("glass_ball_with_gothic_cathedral");
            collitemName.Add("key_to_the_city");
            collitemName.Add("knights_hemlet");
            collitemName.Add("maliiski_shit");

        }

        private void OnEnable()
        {
            // Redraws each time the object becomes active, so the icon follows progress earned
            // while it was hidden.
            UpdateGraphics();
        }

        public void Init(AchievementType val) 
		{
            // type is set before redrawing because UpdateGraphics and AchievmentCheck both read
            // it.
            type = val;
			UpdateGraphics();
		}

        /// <summary>
        /// Public access to the private UpdateGraphics; each call also counts as a call for
        /// AchievmentCheck.
        /// </summary>
        public void UpdGraphics()
        {
            UpdateGraphics();
        }

        public void OnButtonAchievement_Down()
        {
            // Non-collection elements show the trophy text chosen by type; collection items pass
            // their sprite-based keys.
            if (!CollectionItemCheck()) {
              AchievementDescription.Instance.Show(this, offsetDirection);
              }
            else
            {
                // Offset placement anchors on the first child; finish-panel placement anchors on
                // this transform and puts the tooltip at world y 0.
                if (!FinishPanelPosition)
                {
                    // GetChild(0) is the same child whose sprite name chose the title and
                    // description keys.
                    AchievementDescription.Instance.Show(this, getTitle(), getDescription(), offsetDirection, transform.GetChild(0), FinishPanelPosition);
                }
                else
                {
                    AchievementDescription.Instance.Show(this, getTitle(), getDescription(), offsetDirection, transform, FinishPanelPosition);
                }
            }
        }

        public void OnButtonAchievement_Up()
        {
            // Release hides the shared tooltip in both branches.
            if (!CollectionItemCheck()) {
                AchievementDescription.Instance.Hide();
            }
            else
            {
                AchievementDescription.Instance.Hide();
            }
        }

		/// <summary>
		/// The sprite name is a fixed base per type plus suffix. Example: with OpenInLevel and
		/// CollectionItem both false, Champion with achievements[(int)Champion] equal to 0 gets
		/// "chempion_dis"; with 1 or more it gets "chempion".
		/// </summary>
		void UpdateGraphics() 
        {
			suffix = "";
            // The && chain stops before the achievements array is read when either flag is set, so
            // the array is only indexed for ordinary trophies.
            if (!OpenInLevel && !CollectionItem && Player.Instance.achievements[(int)type] < 1)
			{
				suffix = "_dis";
			}
            if (!CollectionItem)
            {
                // With a finish panel, each listed type also goes through AchievmentCheck; without
                // one, only the sprite is set.
                if (finishPanel != null)
                {
                    switch (type)
                    {
                        case AchievementType.Expert02:
                            trophieSprite.SetSprite(trophieAtlas, "zolotaya_malta_dis" + suffix);
                            AchievmentCheck(AchievementType.Expert02);
                            break;
                        case AchievementType.Expert01:
                            trophieSprite.SetSprite(trophieAtlas, "zolotoi_shotland_ostrov_dis" + suffix);
                            AchievmentCheck(AchievementType.Expert01);
                            break;
                        case AchievementType.Expert04:
                            trophieSprite.SetSprite(trophieAtlas, "zolotaya_evropa_dis" + suffix);
                            AchievmentCheck(AchievementType.Expert04);
                            break;
                        case AchievementType.Expert03:
                            trophieSprite.SetSprite(trophieAtlas, "zolotaya_savanna_dis" + suffix);
                            AchievmentCheck(AchievementType.Expert03);
                            break;
                        case AchievementType.ExpertSE:
                            trophieSprite.SetSprite(trophieAtlas, "zoloto_imperyi" + suffix);
                            AchievmentCheck(AchievementType.ExpertSE);
                            break;
                        case AchievementType.Champion:
                            trophieSprite.SetSprite(trophieAtlas, "chempion" + suffix);
                            AchievmentCheck(AchievementType.Champion);
                            break;

                        case AchievementType.IskIntellect:
                            trophieSprite.SetSprite(trophieAtlas, "iskustvenniy_intelekt" + suffix);
                            AchievmentCheck(AchievementType.IskIntellect);
                            break;
                        case AchievementType.OtkrPuti:
                            trophieSprite.SetSprite(trophieAtlas, "iotkritiy_puti" + suffix);
                            AchievmentCheck(AchievementType.OtkrPuti);
                            break;
                        case AchievementType.Worker:
                            trophieSprite.SetSprite(trophieAtlas, "prorab" + suffix);
                            AchievmentCheck(AchievementType.Worker);
                            break;

                        case AchievementType.Gremlin5:
                            trophieSprite.SetSprite(trophieAtlas, "straz" + suffix);
                            AchievmentCheck(AchievementType.Gremlin5);
                            break;

                        case AchievementType.OpenedChest20:
                            trophieSprite.SetSprite(trophieAtlas, "opytniy_vzlomshik" + suffix);
                            AchievmentCheck(AchievementType.OpenedChest20);
                            break;

                        case AchievementType.AllLevelResource99:
                            trophieSprite.SetSprite(trophieAtlas, "vse_po_99" + suffix);
                            AchievmentCheck(AchievementType.AllLevelResource99);
                            break;

                        case AchievementType.RestoreBridge20:
                            trophieSprite.SetSprite(trophieAtlas, "mostostroitel" + suffix);
                            AchievmentCheck(AchievementType.RestoreBridge20);
                            break;

                        case AchievementType.TakeResource1000:
                            trophieSprite.SetSprite(trophieAtlas, "velikiy_sobiretel" + suffix);
                            AchievmentCheck(AchievementType.TakeResource1000);
                            break;

                        case AchievementType.Ciclop:
                            trophieSprite.SetSprite(trophieAtlas, "master_chistih_dorog" + suffix);
                            AchievmentCheck(AchievementType.Ciclop);
                            break;

                        case AchievementType.Builder:
                            trophieSprite.SetSprite(trophieAtlas, "nastoyashiy_stroitel" + suffix);
                            AchievmentCheck(AchievementType.Builder);
                            break;

                        case AchievementType.Mummy:
                            trophieSprite.SetSprite(trophieAtlas, "lubitel_chistih_dorog" + suffix);
                            AchievmentCheck(AchievementType.Mummy);
                            break;


                        case AchievementType.AllTrophies:
                            trophieSprite.SetSprite(trophieAtlas, "pobeditel_po_zizni" + suffix);
                            AchievmentCheck(AchievementType.AllTrophies);
                            break;
                        // A type with no case leaves the sprite as it was and clears the finish
                        // panel's achievmentEnabled flag.
                        default:
                            finishPanel.achievmentEnabled = false;
                            break;
                    }
                }
                else
                {
                    // Same sprite names as the branch above, but nothing is reported.
                    switch (type)
                    {
                        case AchievementType.Expert02:
                            trophieSprite.SetSprite(trophieAtlas, "zolotaya_malta_dis" + suffix);
                            break;
                        case AchievementType.Expert01:
                            trophieSprite.SetSprite(trophieAtlas, "zolotoi_shotland_ostrov_dis" + suffix);
                            break;
                        case AchievementType.Expert04:
                            trophieSprite.SetSprite(trophieAtlas, "zolotaya_evropa_dis" + suffix);
                            break;
                        case AchievementType.Expert03:
                            trophieSprite.SetSprite(trophieAtlas, "zolotaya_savanna_dis" + suffix);
                            break;
                        case AchievementType.ExpertSE:
                            trophieSprite.SetSprite(trophieAtlas, "zoloto_imperyi" + suffix);
                            break;
                        case AchievementType.Champion:
                            trophieSprite.SetSprite(trophieAtlas, "chempion" + suffix);
                            break;

                        case AchievementType.IskIntellect:
                            trophieSprite.SetSprite(trophieAtlas, "iskustvenniy_intelekt" + suffix);
                            break;
                        case AchievementType.OtkrPuti:
                            trophieSprite.SetSprite(trophieAtlas, "iotkritiy_puti" + suffix);
                            break;
                        case AchievementType.Worker:
                            trophieSprite.SetSprite(trophieAtlas, "prorab" + suffix);
                            break;

                        case AchievementType.Gremlin5:
                            trophieSprite.SetSprite(trophieAtlas, "straz" + suffix);
                            break;

                        case AchievementType.OpenedChest20:
                            trophieSprite.SetSprite(trophieAtlas, "opytniy_vzlomshik" + suffix);
                            break;
                        case AchievementType.AllLevelResource99:
                            trophieSprite.SetSprite(trophieAtlas, "vse_po_99" + suffix);
                            break;

                        case AchievementType.RestoreBridge20:
                            trophieSprite.SetSprite(trophieAtlas, "mostostroitel" + suffix);
                            break;

                        case AchievementType.TakeResource1000:
                            trophieSprite.SetSprite(trophieAtlas, "velikiy_sobiretel" + suffix);
                            break;

                        case AchievementType.Ciclop:
                            trophieSprite.SetSprite(trophieAtlas, "master_chistih_dorog" + suffix);
                            break;

                        case AchievementType.Builder:
                            trophieSprite.SetSprite(trophieAtlas, "nastoyashiy_stroitel" + suffix);
                            break;

                        case AchievementType.Mummy:
                            trophieSprite.SetSprite(trophieAtlas, "lubitel_chistih_dorog" + suffix);
                            break;

                        case AchievementType.AllTrophies:
                            trophieSprite.SetSprite(trophieAtlas, "pobeditel_po_zizni" + suffix);
                            break;
                        // A type with no case leaves the sprite as it was.
                        default:
                            break;
                    }
                }
            }
		}



        /// <summary>
        /// Adds the type to finishPanel.achievmentsOpen once, setting achievmentEnabled and raising
        /// countAchievment; the first call on each element only bumps checkCount. Example: the
        /// first call with Champion records nothing and leaves checkCount at 1. The second call
        /// adds Champion, sets achievmentEnabled and raises countAchievment by 1. A later call with
        /// Champion changes nothing because achievmentsOpen already holds it.
        /// </summary>
        private void AchievmentCheck(AchievementType type)
        {
            if (checkCount > 0)
            {
                List<AchievementType> openList = finishPanel.achievmentsOpen;
                if (!openList.Contains(type))
                {
                    finishPanel.achievmentEnabled = true;
                    finishPanel.countAchievment++;
                    openList.Add(type);
                }
            }
            // Incremented on every call, so only the first call is skipped.
            checkCount++;
        }

        /// <summary>
        /// Needs a first child carrying a tk2dSprite with a current sprite; the match against
        /// collitemName is exact and case-sensitive.
        /// </summary>
        public bool CollectionItemCheck()
        {
            tk2dSprite childSprite = transform.GetChild(0).GetComponent<tk2dSprite>();
            if (collitemName.Contains(childSprite.CurrentSprite.name)) return true;
            else return false;
        }

        /// <summary>
        /// Maps the first child's sprite name to a title localization key; for example, "kilt"
        /// gives "collinfopanel_title_01". Several names share a key: "knight's_helmet" and
        /// "knights_hemlet" both give title_05.
        /// </summary>
        public string getTitle()
        {
            tk2dSprite childSprite = transform.GetChild(0).GetComponent<tk2dSprite>();
            switch (childSprite.CurrentSprite.name)
            {
                case "balmoral":
                    return "collinfopanel_title_03";
                case "bagpipes":
                    return "collinfopanel_title_02";
                case "binoculars":
                    return "collinfopanel_title_08";
                case "cork_helmet":
                    return "collinfopanel_title_07";
                case "kilt":
                    return "collinfopanel_title_01";
                case "shotgun":
                    return "collinfopanel_title_09";
                case "sword":
                    return "collinfopanel_title_04";
                case "toothy_coral":
                    return "collinfopanel_title_13";
                case "maltese_shield":
                    return "collinfopanel_title_06";
                case "knight's_helmet":
                    return "collinfopanel_title_05";
                case "stone_with_Yorick's_face":
                    return "collinfopanel_title_14";
                case "stone_with":
                    return "collinfopanel_title_14";
                case "maliiski_shit":
                    return "collinfopanel_title_06";
                case "knights_hemlet":
                    return "collinfopanel_title_05";
                case "golden_plate":
                    return "collinfopanel_title_11";
                case "glass_ball":
                    return "collinfopanel_title_10";
                case "golden_plate_with_bridge":
                    return "collinfopanel_title_11";
                case "glass_ball_with_gothic_cathedral":
                    return "collinfopanel_title_10";
                case "key_to_the_city":
                    return "collinfopanel_title_12";
            }
            // Names with no case give "nn", which is then looked up as a localization key.
            return "nn";
        }

        /// <summary>
        /// Same mapping as getTitle but for description keys; both switches must be kept in step.
        /// </summary>
        public string getDescription()
        {
            tk2dSprite childSprite = transform.GetChild(0).GetComponent<tk2dSprite>();
            // Each name's number matches the one getTitle returns; for example, "sword" gives
            // description_04 here and title_04 there.
            switch (childSprite.CurrentSprite.name)
            {
                case "balmoral":
                    return "collinfopanel_description_03";
                case "bagpipes":
                    return "collinfopanel_description_02";
                case "binoculars":
                    return "collinfopanel_description_08";
                case "cork_helmet":
                    return "collinfopanel_description_07";
                case "kilt":
                    return "collinfopanel_description_01";
                case "shotgun":
                    return "collinfopanel_description_09";
                case "sword":
                    return "collinfopanel_description_04";
                case "toothy_coral":
                    return "collinfopanel_description_13";
                case "maltese_shield":
                    return "collinfopanel_description_06";
                case "knight's_helmet":
                    return "collinfopanel_description_05";
                case "stone_with_Yorick's_face":
                    return "collinfopanel_description_14";
                case "stone_with":
                    return "collinfopanel_description_14";
                case "maliiski_shit":
                    return "collinfopanel_description_06";
                case "knights_hemlet":
                    return "collinfopanel_description_05";
                case "golden_plate":
                    return "collinfopanel_description_11";
                case "glass_ball":
                    return "collinfopanel_description_10";
                case "golden_plate_with_bridge":
                    return "collinfopanel_description_11";
                case "glass_ball_with_gothic_cathedral":
                    return "collinfopanel_description_10";
                case "key_to_the_city":
                    return "collinfopanel_description_12";
            }
            return "nn";
        }
    }

}
