/*
 * Moves one shared info panel under a chosen collection object and fills in its localized title
 * and description. Each ShowInfo_itemN method reads objects[N], sets two string ids through
 * SetText, and then picks a frame size through ChangeSize. The last call wins, so the panel shows
 * the most recently chosen item. The frame is made of paired GameObjects in bigsizeList and
 * standartizeList, and each pair is switched on or off together.
 */
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectionInfoPanel : MonoBehaviour
    {
        /// <summary>
        /// Anchors for the panel, indexed by item number. ShowInfo_item13 reads objects[13], so at
        /// least fourteen transforms must be assigned.
        /// </summary>
        public Transform[] objects;
        /// <summary>
        /// Localized text targets whose stringId is replaced before each refresh. Both must be
        /// assigned, or SetText throws a NullReferenceException.
        /// </summary>
        [SerializeField] private LocalizationItem Title, Description;

        /// <summary>
        /// Each size list must hold at least two objects; ChangeSize indexes [0] and [1] without
        /// checks.
        /// </summary>
        public List<GameObject> bigsizeList;
        public List<GameObject> mediumsizeList;
        public List<GameObject> standartizeList;
        
        public void ShowInfo_item0()
        {
            // The Vector2 converts to a Vector3 with z set to 0, so every call resets the panel's
            // depth. The panel's y is placed 200 units below the anchor.
            transform.position = new Vector2(objects[0].position.x, objects[0].position.y - 200);
            // The suffix of the text id does not follow the item index. Item 0 shows the 09
            // strings, item 1 the 08 strings, and so on. If objects is reordered, these pairs must
            // be checked again.
            SetText("collinfopanel_title_09", "collinfopanel_description_09");
            ChangeSize();
        }

        public void ShowInfo_item1()
        {
            transform.position = new Vector2(objects[1].position.x, objects[1].position.y - 200);
            SetText("collinfopanel_title_08", "collinfopanel_description_08");
            ChangeSize();
        }
        
        public void ShowInfo_item2()
        {
            transform.position = new Vector2(objects[2].position.x, objects[2].position.y - 200);
            SetText("collinfopanel_title_02", "collinfopanel_description_02");
            ChangeSize();
        }
        public void ShowInfo_item3()
        {
            transform.position = new Vector2(objects[3].position.x, objects[3].position.y - 200);
            SetText("collinfopanel_title_07", "collinfopanel_description_07");
            ChangeSize();
        }
        public void ShowInfo_item4()
        {
            transform.position = new Vector2(objects[4].position.x, objects[4].position.y - 200);
            SetText("collinfopanel_title_11", "collinfopanel_description_11");
            ChangeSize();
        }
        public void ShowInfo_item5()
        {
            transform.position = new Vector2(objects[5].position.x, objects[5].position.y - 200);
            SetText("collinfopanel_title_10", "collinfopanel_description_10");
            ChangeSize();
        }
        public void ShowInfo_item6()
        {
            transform.position = new Vector2(objects[6].position.x, objects[6].position.y - 200);
            SetText("collinfopanel_title_12", "collinfopanel_description_12");
            // Items 6 and 12 are the only entries that use the big frame. All the others use the
            // standard one.
            ChangeSize("big");
        }
        
        public void ShowInfo_item7()
        {
            transform.position = new Vector2(objects[7].position.x, objects[7].position.y - 200);
            SetText("collinfopanel_title_01", "collinfopanel_description_01");
            ChangeSize();
        }
        public void ShowInfo_item8()
        {
            transform.position = new Vector2(objects[8].position.x, objects[8].position.y - 200);
            SetText("collinfopanel_title_05", "collinfopanel_description_05");
            ChangeSize();
        }
        public void ShowInfo_item9()
        {
            // Item 9 alone is shifted 20 units right of its anchor, on top of the usual 200-unit
            // drop.
            transform.position = new Vector2(objects[9].position.x+20, objects[9].position.y - 200);
            SetText("collinfopanel_title_06", "collinfopanel_description_06");
            ChangeSize();
        }
        public void ShowInfo_item10()
        {
            transform.position = new Vector2(objects[10].position.x, objects[10].position.y - 200);
            SetText("collinfopanel_title_13" , "collinfopanel_description_13");
            ChangeSize();
        }

        public void ShowInfo_item11()
        {
            transform.position = new Vector2(objects[11].position.x, objects[11].position.y - 200);
            SetText("collinfopanel_title_03" , "collinfopanel_description_03");
            ChangeSize();
        }

        public void ShowInfo_item12()
        {
            transform.position = new Vector2(objects[12].position.x, objects[12].position.y - 200);
            SetText("collinfopanel_title_14" , "collinfopanel_description_14");
            ChangeSize("big");
        }

        public void ShowInfo_item13()
        {
            transform.position = new Vector2(objects[13].position.x, objects[13].position.y - 200);
            SetText("collinfopanel_title_04" , "collinfopanel_description_04");
            ChangeSize();
        }
        /// <summary>
        /// Both ids are set first and only then refreshed, so each text item reads its new id. The
        /// title refresh passes true and the description refresh passes false.
        /// </summary>
        void SetText(string title, string description)
        {
            Title.stringId = title;
            Description.stringId = description;
            Title.ChangeTextCollectionMenu(true);
            Description.ChangeTextCollectionMenu(false);
        }
        
        /// <summary>
        /// "big" shows both big-frame objects and hides the standard pair. "medium" hides all four.
        /// Any other string, including null, falls through to the standard frame.
        /// </summary>
        private void ChangeSize(string type)
        {
            switch (type)
            {
                case "big":
                    bigsizeList[0].SetActive(true);
                    bigsizeList[1].SetActive(true);
                    standartizeList[0].SetActive(false);
                    standartizeList[1].SetActive(false);
                    break;
                case "medium":
                    bigsizeList[0].SetActive(false);
                    bigsizeList[1].SetActive(false);
                    standartizeList[0].SetActive(false);
                    standartizeList[1].SetActive(false);
                    break;
                default:
                    bigsizeList[0].SetActive(false);
                    bigsizeList[1].SetActive(false);
                    standartizeList[0].SetActive(true);
                    standartizeList[1].SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Same result as ChangeSize with the default case: standard frame on, big frame off.
        /// </summary>
        private void ChangeSize()
        {
            bigsizeList[0].SetActive(false);
            bigsizeList[1].SetActive(false);
            standartizeList[0].SetActive(true);
            standartizeList[1].SetActive(true);
        }
    }
}
