/*
 * Runs the level clock and turns elapsed time into the three stars. Start resets the player's
 * stars to 3, shows the level number and starts IE_UpdateTimer. That loop runs every 0.2 seconds:
 * it advances levelTime, animates a star shortly before each threshold, plays a warning sound
 * ahead of it, removes a star once a threshold is passed and the level is started, and drives the
 * progress bar. TaskManager's endConditionAmount03, 02 and 01 are the thresholds for losing the
 * first, second and third star, and IE_HideStar plays the shared hide effect at the removed star.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class TimerPanel : wqLocalSingletonBehaviour<TimerPanel>
    {
        public tk2dTextMesh levelNumber;
        public tk2dUIProgressBar timeProgress;
        public GameObject timeProgressFiller;
        public ParticleSystem hideEffect;
        public GameObject[] stars;
        public Animation[] starsAnims;
        public bool isLevelStarted = false;
        /// <summary>
        /// Bar values reached at the three thresholds; the bar starts at 1.
        /// </summary>
        float[] progressValue = {0.5f, 0.2f, 0};
        /// <summary>
        /// Per-star one-shot flags for hiding, pre-threshold animation and warning sound, indexed
        /// in the order stars are lost.
        /// </summary>
        bool[] isNeedHiding = { true, true, true };
        bool[] isNeedAnimating = { true, true, true };
        bool[] isNeedAlert = { true, true, true };

        float levelTime = 0;

        /// <summary>
        /// Which segment of the bar is shown: 0 before the first threshold, 1 and 2 between
        /// thresholds, 3 after the last.
        /// </summary>
        int currIndex = 0;

        public bool PauseTimer = false;

        /// <summary>
        /// A star animates when fewer than 5 seconds remain before its threshold, and its sound
        /// plays 10 seconds ahead.
        /// </summary>
        float offLevelTimeToAnim = 5;
        float alertDelaySeconds = 10;
        Vector3 hideEffectPos = Vector3.zero;
        void Start()
        {
            Debug.Log("===>timer start");
            Player.Instance.currStarsAmount = 3;
            levelNumber.text = string.Format(LocalizationManager.GetLocalizedString("game_txt_level"), Player.Instance.CurrentLevel);
            levelNumber.Commit();
            StartCoroutine(IE_UpdateTimer());
        }

        public IEnumerator IE_UpdateTimer()
        {
            // With complexity 0 on the selected profile the loop never runs, so no star is lost
            // and the bar is not updated.
            if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == 0)
                yield break;

            Debug.Log("===>timer start IE_UpdateTimer");
            while (true) {
                timeProgressFiller.SetActive(true);
                timeProgress.gameObject.SetActive(true);
                if (currIndex > 3) currIndex = 0;
                yield return new WaitForSeconds(0.2f);
                float cooldownMultiplier = 1;
                // The FreezeTime boost halts the clock only on levels above 18.
                if (BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking && Player.I.CurrentLevel > 18)
                {
                    cooldownMultiplier = 0;
                } else
                {
                    cooldownMultiplier = 1;
                }
                // Each pass adds 0.1 times the game time scale to levelTime, and nothing while
                // frozen or while PauseTimer is set.
                float dt = 0.1f * AppTimer.Instance.gameTimeScale * cooldownMultiplier;
                if (PauseTimer)
                    dt = 0;
                levelTime += dt;
                // The else-if chain starts at most one star animation per pass, taking the
                // earliest star still due.
                if (isNeedAnimating[0] && offLevelTimeToAnim > TaskManager.Instance.endConditionAmount03 - levelTime)
                {                    
                    starsAnims[0].Play();
                    isNeedAnimating[0] = false;
                }else if (isNeedAnimating[1] && offLevelTimeToAnim > TaskManager.Instance.endConditionAmount02 - levelTime)
                {
                    starsAnims[1].Play();
                    isNeedAnimating[1] = false;
                } else if (isNeedAnimating[2] && offLevelTimeToAnim > TaskManager.Instance.endConditionAmount01 - levelTime)
                {
                    Debug.Log("===>timer start anim 3 ");
                    starsAnims[2].Play();
                    isNeedAnimating[2] = false;
                }
                // The warnings are independent checks, so several can sound in the same pass.
                if (isNeedAlert[0] && levelTime + alertDelaySeconds >= TaskManager.Instance.endConditionAmount03)
                {
                    Debug.Log("===>timer start audio 1 ");
                    isNeedAlert[0] = false;                    
                    AudioManager.I.PlaySound(AudioClipId.sound_clocking);
                }
                if (isNeedAlert[1] && levelTime + alertDelaySeconds >= TaskManager.Instance.endConditionAmount02)
                {
                    Debug.Log("===>timer start audio 2 ");
                    isNeedAlert[1] = false;
                    AudioManager.I.PlaySound(AudioClipId.sound_clocking);
                }
                if (isNeedAlert[2] && levelTime + alertDelaySeconds >= TaskManager.Instance.endConditionAmount01)
                {
                    Debug.Log("===>timer start audio 3 ");
                    isNeedAlert[2] = false;
                   
                    AudioManager.I.PlaySound(AudioClipId.sound_clocking);
                }
                // A zero threshold is replaced by 100 before the hide checks and the bar division
                // below.
                if(TaskManager.Instance.endConditionAmount03 == 0)
                {
                    Debug.Log("===>timer start kostil1 ");
                    TaskManager.Instance.endConditionAmount03 = 100;
                }
                if (TaskManager.Instance.endConditionAmount02 == 0)
                {
                    Debug.Log("===>timer start kostil2 ");
                    TaskManager.Instance.endConditionAmount02 = 100;
                }
                if (TaskManager.Instance.endConditionAmount01 == 0)
                {
                    Debug.Log("===>timer start kostil3 ");
                    TaskManager.Instance.endConditionAmount01 = 100;
                }

                // Stars are removed only after StartPanel sets isLevelStarted, one per pass, and
                // each removal moves the bar to its next segment.
                if (isNeedHiding[0] && levelTime >= TaskManager.Instance.endConditionAmount03 && isLevelStarted)
                {
                    Debug.Log("===>timer start hide1 ");
                    Player.Instance.currStarsAmount = 2;
                    isNeedHiding[0] = false;
                    StartCoroutine(IE_HideStar(0));
                    currIndex = 1;
                }
                else if (isNeedHiding[1] && levelTime >= TaskManager.Instance.endConditionAmount02 && isLevelStarted)
                {
                    Debug.Log("===>timer start hide2 ");
                    Player.Instance.currStarsAmount = 1;
                    isNeedHiding[1] = false;
                    StartCoroutine(IE_HideStar(1));
                    currIndex = 2;
                }
                else if (isNeedHiding[2] && levelTime >= TaskManager.Instance.endConditionAmount01 && isLevelStarted)
                {
                    Debug.Log("===>timer start hide3 ");
                    Player.Instance.currStarsAmount = 0;
                    isNeedHiding[2] = false;
                    StartCoroutine(IE_HideStar(2));
                    currIndex = 3;
                }

                if (currIndex == 0)
                {
                    Debug.Log("===>timer start progress1 ");
                    // Example: a first threshold of 60 and levelTime 30 gives 1 - 0.5 * 0.5 =
                    // 0.75; the bar reaches 0.5 at 60.
                    timeProgress.Value = 1 - (1 - progressValue[0]) * (levelTime / TaskManager.Instance.endConditionAmount03);
                }
                else if (currIndex == 1)
                {
                    Debug.Log("===>timer start progress2 ");
                    // Interpolates from 0.5 down to 0.2 as levelTime goes from the first threshold
                    // to the second.
                    timeProgress.Value = progressValue[0] - (progressValue[0] - progressValue[1]) *
                                            (levelTime - TaskManager.Instance.endConditionAmount03) / (TaskManager.Instance.endConditionAmount02 - TaskManager.Instance.endConditionAmount03);
                }
                else if (currIndex == 2)
                {
                    Debug.Log("===>timer start progress3 ");
                    timeProgress.Value = progressValue[1] - (progressValue[1] - progressValue[2]) *
                                            (levelTime - TaskManager.Instance.endConditionAmount02) / (TaskManager.Instance.endConditionAmount01 - TaskManager.Instance.endConditionAmount02);
                }
                else if (currIndex == 3)
                    {
                        Debug.Log("===>timer start progress4 ");
                        timeProgress.Value = 0;
                    }

            }
        }

        IEnumerator IE_HideStar(int index)
        {
            Debug.Log("===>timer hide stars ");
            // The star is hidden at once. The single shared hideEffect is then moved to its
            // position, keeping the effect's own depth, and deactivated 0.2 seconds after it stops
            // playing.
            stars[index].SetActive(false);

            hideEffectPos = stars[index].transform.localPosition;
            hideEffectPos.z = hideEffect.transform.localPosition.z;
            hideEffect.transform.localPosition = hideEffectPos;
            hideEffect.gameObject.SetActive(true);
            hideEffect.Play();
            while(hideEffect.isPlaying)
                yield return 0;
            yield return new WaitForSeconds(0.2f);
            hideEffect.gameObject.SetActive(false);
        }
    }



}
