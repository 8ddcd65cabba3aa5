/*
 * Shows one short-lived hint panel above a map object: no way, no well, or a list of missing
 * resources. Each ShowPanel_ call first hides every panel and records the object. ShowPanel then
 * moves the shared container above that object and restarts a countdown. Update runs the countdown
 * down with the game's delta time and hides everything when it runs out. IsCanShowInfo lets
 * callers skip the object whose panel is already open.
 */
using TimeManagerEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    [ExecuteInEditMode]
    public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
    {
        public GameObject panelsContainer;

        public GameObject noWayPanel;
        public GameObject noWellPanel;
        public GameObject workPanel;
        public NoResourcesPanel[] noResourcesPanels; //1..5 resources panels

        public event Action noWayPanelShowed_event;
        public event Action<ResourcesAmount> noResourcesPanelShowed_event;

        private float timeToHide = 2.0f;
        private float currTimeToHide = 0f;
        /// <summary>
        /// Update counts down only while this is false; ShowPanel clears it and Update sets it
        /// again after hiding. HideAll does not set it, so a direct HideAll call leaves the
        /// countdown running, and Update calls HideAll once more when it expires.
        /// </summary>
        private bool isAllHidden = true;
        /// <summary>
        /// Holds the object whose panel is open, and is null after HideAll.
        /// </summary>
        private BaseObject currObj = null;

        void Update()
        {
            if (isAllHidden == false)
            {
                currTimeToHide -= AppTimer.Instance.gameDTime;
                if (currTimeToHide <= 0.0f)
                {
                    HideAll();
                    isAllHidden = true;
                }
            }
        }

        /// <summary>
        /// Returns true unless obj is the same reference as the object whose panel is open.
        /// </summary>
        public bool IsCanShowInfo(BaseMapObject obj)
        {
            return currObj != obj ? true : false;
        }

        public bool IsCanShowInfo(CollectionSceneManager obj)
        {
            return currObj != obj ? true : false;
        }

        #region ShowPanel

        // Publics

        public void ShowPanel_NoWell(BaseObject obj)
        {
            HideAll();
            currObj = obj;
            ShowPanel(obj, noWellPanel);
        }

        public void ShowPanel_NoWay(BaseObject obj)
        {
            HideAll();
            currObj = obj;
            ShowPanel(obj, noWayPanel);

            if (noWayPanelShowed_event != null)
                noWayPanelShowed_event();
        }

        public void ShowPanel_NotEnoughResources(BaseObject obj, ResourcesAmount resNeed)
        {
            HideAll();
            currObj = obj;

            // neededResources and the index i are fields reused on every call, so the list is
            // cleared first.
            neededResources.Clear();
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; ++i)
            {
                if (Player.Instance.ResourcesHave[i] < resNeed[i])
                {
                    // Worker kinds (indices 4 to 7) go to the front, so these shortages are listed first.
                    if (i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist)
                        neededResources.Insert(0, i);
                    else
                        neededResources.Add(i);
                }
            }

            // The panel is chosen by the number of shortages as noResourcesPanels[count - 1].
            // Three missing resources use the panel at index 2, which needs at least three icon
            // and text slots.
            NoResourcesPanel currPanel = noResourcesPanels[neededResources.Count - 1];

            for (i = 0; i < neededResources.Count; ++i)
            {
                currPanel.icon[i].SetIcon(GetIconName((ResourceType)neededResources[i]));
                // Shows the deficit, not the total: needing 10 while having 4 gives "6". Commit
                // pushes the new text to the tk2d mesh.
                currPanel.textValue[i].text = (resNeed[neededResources[i]] - Player.Instance.ResourcesHave[neededResources[i]]).ToString();
                currPanel.textValue[i].Commit();
            }

            // Listeners get the full requested amounts, and the event fires before the panel is
            // made visible.
            if (noResourcesPanelShowed_event != null)
                noResourcesPanelShowed_event(resNeed);

            ShowPanel(obj, currPanel.gameObject);
        }

        private Vector3 pos = Vector3.zero;
        public void ShowPanel(BaseObject obj, GameObject panel)
        {
            // The container takes the object's position plus panelOffset but keeps its own z. An
            // object at (200, 50) with the default offset (0, 100, 0) puts it at (200, 150).
            // ShowPanel itself neither hides other panels nor sets currObj.
            pos = obj.transform.position;
            pos += panelOffset;
            pos.z = panelsContainer.transform.position.z;
            panelsContainer.transform.position = pos;

            panel.SetActive(true);
            isAllHidden = false;
            currTimeToHide = timeToHide;
        }

        public void HideAll()
        {
            // Clearing the tracked object makes IsCanShowInfo return true for every object again;
            // workPanel is not touched here.
            currObj = null;
            noWayPanel.SetActive(false);
            noWellPanel.SetActive(false);
            foreach (NoResourcesPanel noResPanel in noResourcesPanels)
                noResPanel.gameObject.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Maps a resource type to the sprite name passed to SetIcon; types with no case get the
        /// same name as Res_Wizard.
        /// </summary>
        private string GetIconName(ResourceType resourceType)
        {
            switch (resourceType)
            {
                case ResourceType.Res_Food:
                    return "resurses_food_1";
                case ResourceType.Res_Wood:
                    return "resurses_wood_1";
                case ResourceType.Res_Stone:
                    return "resurses_stone_1";
                case ResourceType.Res_Gem:
                    return "resurses_coal_1";
                case ResourceType.Res_Worker:
                    return "ico_head_builder";
                case ResourceType.Res_Fireman:
                    return "ico_head_agent";
                case ResourceType.Res_Wizard:
                    return "ico_head_engener";
                case ResourceType.Res_Humorist:
                    return "ico_head_robot";
                case ResourceType.Res_Coil:
                    return "resurses_coil_1";
                case ResourceType.Res_Barrel:
                    return "resurses_barrel_1";
                case ResourceType.Res_Cart:
                    return "resurses_cart_1";
                case ResourceType.Res_Scrapmetal:
                    return "resurses_scrapmetal_1";
                case ResourceType.Res_Electro:
                    return "resurses_powerhouse_1";
                case ResourceType.Res_Metalcoil:
                    return "resurses_metalcoil_1";
                default:
                    return "ico_head_engener";
            }
        }

        #region Panels Params

        public Vector3 PanelOffset { get { return panelOffset; } }
        private Vector3 panelOffset = new Vector3(0.0f, 100.0f, 0.0f);
        private List<int> neededResources = new List<int>();
        int i = 0;

        #endregion
    }
}
