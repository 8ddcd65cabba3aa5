/*
 * Spawns the tutorial prefab for the player's current level and launches it once game time
 * resumes. On the first level start it picks the description whose targetLevel equals
 * Player.I.CurrentLevel, instantiates it under this transform, and waits for AppTimer to report a
 * time scale of exactly 1 before calling Launch on it. Turning tutorials on reloads the scene, and
 * turning them off hides the spawned instance and the UI blockers. Each event subscription is
 * paired with a removal in a handler or in OnDisable.
 */
using System;
using System.Linq;
using UnityEngine;
using DG.Tweening;

namespace TimeManagerEngine
{
	public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
	{
        TutorialImplementation implementation;
        private bool needToLaunchTutorial = false;
        private bool gameTimeEventAssociated = false;
        
        public bool NeedToLaunchTutorial
        {
            get { return needToLaunchTutorial; }
            set { needToLaunchTutorial = value; }
        }
        
        [Serializable]
		public class ImplementationPrefabDescription
		{
			public int targetLevel;
			public GameObject targetPrefab;
			public GameObject targePrefabWithTopBanner;
		}
		
		public Transform UIBlocker;
		public Transform UIBlockers;
		public Transform ObjectManager;
		
		[SerializeField]
		ImplementationPrefabDescription[] implementationsPrefabsDescriptions;
		
		protected override void Awake ()
		{
			base.Awake();
            NeedToLaunchTutorial = false;
            GameLogicManager.I.event_levelStarted += LevelStarted_handler;

		}
		
        void OnEnable()
        {
            Player.I.event_tutorial_enabled_changed += TutorialEnabledChanged_handler;
        }
        
		
		void LevelStarted_handler (int targetLevel)
		{
            // Unsubscribes at once, so only the first level start after Awake is handled, even
            // when tutorials are off.
            GameLogicManager.I.event_levelStarted -= LevelStarted_handler;
            
            if(!Player.I.TutorialEnabled)
            {
                return;
            }
			
            // The first matching entry wins; with no match desc is null and nothing is spawned or
            // subscribed.
            ImplementationPrefabDescription desc = implementationsPrefabsDescriptions.FirstOrDefault(x=>x.targetLevel.Equals(Player.I.CurrentLevel));
					
			if(desc != null)
			{
				// The prefab root must hold a TutorialImplementation component.
				implementation = GameObject.Instantiate(desc.targetPrefab).GetComponent<TutorialImplementation>();

                implementation.transform.parent = transform;
			    implementation.transform.localPosition = new Vector3(0f, 0f, -10f);
				// Lets OnDisable remove the time-scale handler only when it was added.
				gameTimeEventAssociated = true;
                AppTimer.I.event_GameTimeScaleChanged += GameTimeScaled_handler;
			}
			
		}


        void TutorialEnabledChanged_handler ()
        {
            if(Player.I.TutorialEnabled == true)
            {
                // Reloads the current scene rather than starting the tutorial in place.
                Application.LoadLevel(Application.loadedLevelName);
            }
            else 
            {
                if(implementation != null)
                {
                    implementation.gameObject.SetActive(false);
                }
                GameGUIManager.I.UIBlockerSetActive(false);
            }
        }
        
        void Update()
        {
            if(Player.I.TutorialEnabled == false)
            {
                // Polled every frame, so blockers re-enabled elsewhere are hidden again while
                // tutorials are off.
                if(UIBlockers.gameObject.active == true)
                {
                    UIBlockers.gameObject.SetActive(false);
                }
            }
        }

		
        void OnDisable()
        {
            Player.I.event_tutorial_enabled_changed -= TutorialEnabledChanged_handler;
            if(gameTimeEventAssociated)
			{
	            gameTimeEventAssociated = false;
                AppTimer.I.event_GameTimeScaleChanged -= GameTimeScaled_handler;
			}
        }

		
		void GameTimeScaled_handler (float val)
		{
			// Exact comparison: only a scale of exactly 1 launches; unsubscribing first makes the
			// launch happen once.
			if(val.Equals(1f))
			{
				AppTimer.I.event_GameTimeScaleChanged -= GameTimeScaled_handler;
					
				LaunchImplementation();
			}
		}
		
		private void LaunchImplementation()
		{
            // Rechecked because tutorials may have been turned off between spawning and this call.
            if(Player.I.TutorialEnabled == false)
            {
                return;
            }
            
			implementation.Launch();
		}
        
        /// <summary>
        /// Same lookup as at level start, but for any level the caller passes.
        /// </summary>
        public bool HasImplementationForLevel(int level)
        {
            return implementationsPrefabsDescriptions.FirstOrDefault(x=>x.targetLevel.Equals(level)) != null;
        }				
	}
}
