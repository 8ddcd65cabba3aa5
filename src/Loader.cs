/*
 * Shows a loading bar while the scene named by Player.I.NextScene loads in the background. Scene
 * activation is held until the bar has filled and Unity reports the load ready at 0.9.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Loader : MonoBehaviour
    {
        public Renderer progressRender;

        public tk2dUIProgressBar progress;

        // Use this for initialization
        IEnumerator Start()
        {
            GC.Collect();

            progressRender.enabled = false;

            AsyncOperation async = Application.LoadLevelAsync(Player.I.NextScene);
            async.allowSceneActivation = false;

            float multiplier = 0.1f;

            // Each bar step waits multiplier × 0.01 s. Reaching 0.9 takes 90 steps, about 4
            // seconds for Game_temp at 0.045 s a step.
            if (Player.I.NextScene.Equals("Game_temp"))
            {
                BackTextureManager.I.StartCreatingTexture();
                multiplier = 4.5f;
            }

            while (progress.Value < 0.9f)
            {
                yield return new WaitForSeconds(multiplier * 0.01f);
                progressRender.enabled = true;
                progress.Value += 0.01f;
            }



            while (!async.isDone)
            {
			
                // Unity stops progress at 0.9 while activation is held. The bar is then set full,
                // and activation is allowed after a short pause.
                if (async.progress >= 0.9f)
                {
                    progress.Value = 1.0f;

                    yield return new WaitForSeconds(0.2f);

                    async.allowSceneActivation = true;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
}
