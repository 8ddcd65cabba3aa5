/*
 * Starts all listed particle systems and polls each frame until none is playing, then holds for
 * three more seconds before Stop. Unlike EffectDefault, it has no Animation list.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectFinishLevel : EffectBase
    {
        public ParticleSystem[] particleSystems;

        public override void Play()
        {
            base.Play();

            foreach (var particles in particleSystems)
            {
                particles.Play();
            }

            StartCoroutine(EI_Playing());
        }

        IEnumerator EI_Playing()
        {
            bool isFinish = false;

            while (!isFinish)
            {
                isFinish = true;

                foreach (var particles in particleSystems)
                {
                    if (particles.isPlaying)
                    {
                        // One playing system is enough to keep waiting, so the rest are skipped.
                        isFinish = false;
                        break;
                    }
                }

                yield return 0;
            }

            yield return new WaitForSeconds(3);

            Stop();
        }
    }
}
