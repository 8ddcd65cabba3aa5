/*
 * Fills the level intro window each time it is enabled: the level title, a per-level intro text, a
 * region picture chosen by level range and one row for each set task. Its OK button hands over to
 * the game panel and the level timer.
 */
using UnityEngine;



namespace TimeManagerEngine
{
    public class StartPanel : wqWindowCustomClip
    {
        public tk2dTextMesh textTitle;
        public tk2dTextMesh startLevelText;
        public tk2dSpriteCollectionData startPicturesAtlas;
        public tk2dBaseSprite startPictureSprite;
        public tk2dTextMesh[] tasks;
        public GameObject UIBlocker;

        int i = 0;
        void OnEnable()
        {
            textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
            textTitle.Commit();
            // The text key carries the level as two digits, so level 7 reads start_txt_level07.
            startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_level"+Player.Instance.CurrentLevel.ToString("00"));
            startLevelText.Commit();

            string pictureName = "";
            // Levels pick pictures by upper bound: up to 13, 14 to 26, 27 to 38, 39 to 50, and
            // anything above 50 gets the last one; level 27 gets 3_africa.
            if (Player.I.CurrentLevel <= 13)
                pictureName = "1_scotland";
            else if (Player.I.CurrentLevel <= 26)
                pictureName = "2_malta";
            else if (Player.I.CurrentLevel <= 38)
                pictureName = "3_africa";
            else if (Player.I.CurrentLevel <= 50)
                pictureName = "4_europe";
            else
                pictureName = "5_parallel_world";

            startPictureSprite.SetSprite(startPicturesAtlas, pictureName);

            // The tasks array needs at least as many rows as TaskManager has task slots; each
            // shown row gives the task name and its full required amount.
            for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
            {
                // Every row starts hidden; NONE marks an empty slot that stays hidden.
                tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
                if (TaskManager.Instance.taskType[i] != (int)TaskType.NONE)
                {
                    tasks[i].text = "^c620F" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i])) 
                            + "^c00DF (" + TaskManager.Instance.taskAmount[i] + ")";
                    tasks[i].Commit();
                    tasks[i].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
        }
        
        
        /// <summary>
        /// Starts a second timer coroutine and sets isLevelStarted, which star loss depends on.
        /// </summary>
        public void OnButtonOk_Click()
        {
            // This window is hidden and the game panel shown before the timer is told the level
            // has begun.
            GameGUIManager.Instance.windowManager.HideWnd(this);
            GameGUIManager.Instance.ShowGamePanel();
            TimerPanel.I.isLevelStarted = true;
            TimerPanel.I.StartCoroutine(TimerPanel.I.IE_UpdateTimer());
        }
    }
}
