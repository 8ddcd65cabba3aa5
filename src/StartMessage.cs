/*
 * Closes the level's start message, flags GameLogicManager that play has begun, and resets the
 * game time scale to 1 on either path.
 */
using UnityEngine;



namespace TimeManagerEngine
{
    public class StartMessage : wqWindowCustomClip
    {
        public GameObject UIBlocker;
        public bool gamestart = false;
        void Start()
        {
        }            
        
        public void OnButtonOk_Click()
        {
            // With windows in the manager's containers, it hides through the manager and
            // OnStartHide restores the time scale. Otherwise the object is just deactivated, so
            // the scale is set here.
            if (!GameGUIManager.I.windowManager.isContainersEmpty())
            {
                gamestart = true;
                GameGUIManager.Instance.windowManager.HideWnd(this);
                GameObject.FindObjectOfType<GameLogicManager>().gameStart = true;
            }
            else
            {
                gamestart = true;
                gameObject.SetActive(false);
                AppTimer.Instance.gameTimeScale = 1;
                GameObject.FindObjectOfType<GameLogicManager>().gameStart = true;
                
            }
            
        }
        protected override void OnStartHide()
        {
            base.OnStartHide();
            AppTimer.Instance.gameTimeScale = 1;
        }
        void Update()
        {
        }
    }
}
