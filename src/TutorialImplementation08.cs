/*
 * Awake shows the PC label, hides the mobile one and subscribes to gremlin creation and
 * destruction. Each created gremlin is stored and advances the tutorial, and Update keeps
 * arrowGremlin 220 units above it. Destruction clears the stored gremlin. Start takes the blocker
 * root from the parent TutorialsManager and hides it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation08 : TutorialImplementation
    {
        [SerializeField]
        private GameObject Label_PC;
        [SerializeField]
        private GameObject Label_Mobile;
        [SerializeField]
        private Transform arrowGremlin;

        private Gremlin gremlin;
        public Transform UIBlockers;
        public Transform obstacle01;
        protected override void Awake()
        {
            base.Awake();
            Label_PC.SetActive(true);
            Label_Mobile.SetActive(false);
            EnemyManager.Instance.gremlinWasCreated_event += OnGremlinWasCreatedHandler;
            // Subscribed through EnemyManager.Instance; OnDestroy removes both handlers only while
            // EnemyManager is still Inited.
            EnemyManager.Instance.gremlinWasDestroyed_event += OnGremlinWasDestroyedHandler;
        }
        private void Start()
        {
            UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;
            obstacle01 = getObjectInObjectManager(21);
            UIBlockers.gameObject.SetActive(false);
        }
        void OnDestroy()
        {
            if (EnemyManager.Inited)
            {
                EnemyManager.Instance.gremlinWasCreated_event -= OnGremlinWasCreatedHandler;
                EnemyManager.Instance.gremlinWasDestroyed_event -= OnGremlinWasDestroyedHandler;
            }
        }
        void OnGremlinWasCreatedHandler(Gremlin obj)
        { gremlin = obj; Next(); }
        /// <summary>
        /// With gremlin cleared, Update stops moving the arrow, so it stays where it was last
        /// placed.
        /// </summary>
        void OnGremlinWasDestroyedHandler() { gremlin = null; }

        void OnMarketOkButton_Clicked(tk2dUIItem btn)
        {
            HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }
        void Update()
        {
            if (gremlin != null)
            {
                // Uses world up, so the offset does not rotate with the gremlin.
                arrowGremlin.position = gremlin.transform.position + Vector3.up * 220f;
            }
        }
        Transform getObjectInObjectManager(int number) { return transform.parent.parent.transform.GetChild(number); }
        /// <summary>
        /// Index of the first active child, or -1 when none is active.
        /// </summary>
        int getStageNow()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).transform.gameObject.active)
                { return i; }
            }
            return -1;
        }
        /// <summary>
        /// -1 hides and 1 shows the blocker at child path 3/0 of UIBlockers; other values do
        /// nothing.
        /// </summary>
        void UIBlock(int numbStage)
        {
            if (numbStage == -1)
            {
                UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(false);
                return;
            }
            else if (numbStage == 1)
            {
                UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(true);
            }
        }
    }
}
