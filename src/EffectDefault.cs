/*
 * Starts every listed particle system and legacy Animation together, then calls Stop on the first
 * frame that none of them is still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectDefault : EffectBase
    {
        public ParticleSystem[] particleSystems;
        public Animation[] animations;
        

        public override void Play()
		{
			base.Play();

			foreach(var particles in particleSystems)
			{
				particles.Play();
			}

			foreach(var anim in animations)
			{
				anim.Play();
			}

			StartCoroutine(EI_Playing());
		}

        IEnumerator EI_Playing()
        {
            bool isFinish = false;

            // The check runs before the yield, so even with both arrays empty the effect lasts at
            // least one frame.
            while(!isFinish)
            {
                isFinish = true;

				foreach(var particles in particleSystems)
				{
					if(particles.isPlaying)
					{
						isFinish = false;
						break;
					}
				}

				foreach(var anim in animations)
				{
					if(anim.isPlaying)
					{
						isFinish = false;
						break;
					}
				}

                yield return 0;
            }

            Stop();
        }
    }
}
