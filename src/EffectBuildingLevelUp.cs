/*
 * Plays one particle system and, once it has stopped, waits a further two seconds before calling
 * Stop to end the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectBuildingLevelUp : EffectBase
    {
       	public ParticleSystem particleSys;

		public override void Play()
		{
			base.Play();
            particleSys.Play();
			StartCoroutine(EI_Playing());
		}

        IEnumerator EI_Playing()
        {
            bool isFinish = false;

            while (!isFinish)
            {
                isFinish = true;

                // Polled once per frame; yield return 0 waits one frame.
                if (particleSys.isPlaying)
                {
                    isFinish = false;
                }
                yield return 0;
            }

            yield return new WaitForSeconds(2);

            Stop();
        }
    }
}
