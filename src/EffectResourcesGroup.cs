/*
 * Shows one resource effect for each positive amount in a ResourcesAmount, half a second apart,
 * and then stops itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectResourcesGroup : EffectBase
    {

        public void Play(ResourcesAmount res, Vector3 objPos, EffectType type)
        {
            Play();
            StartCoroutine(EI_LoadingEffect(res, objPos, type));
        }

        IEnumerator EI_LoadingEffect(ResourcesAmount res, Vector3 objPos, EffectType type)
        {
            EffectBase eb = null;
            EffectResource er = null;
            Vector3 effectPos = Vector3.zero;
            // Example: two positive amounts spawn effects at 0 and 0.5 seconds, and Stop comes at
            // 1 second because a wait follows every spawned effect.
            for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
            {
                if (res[i] > 0)
                {
                    // The type passed in must name a prefab that carries an EffectResource
                    // component.
                    eb = EffectManager.I.CreateEffect(type);
                    er = eb.gameObject.GetComponent<EffectResource>();

                    er.icon.SetIcon((ResourceType)i);

                    er.value.text = res[i].ToString();
                    // Only falling resources get a leading minus; for example, 5 becomes -5.
                    if (type == EffectType.kEffect_FallDownResource)
                        er.value.text = "-" + res[i].ToString();

                    er.value.Commit();

                    effectPos = objPos;
                    // Keeps the spawned effect's own z, so depth is not taken from objPos.
                    effectPos.z = eb.transform.position.z;
                    eb.transform.position = effectPos;

                    yield return new WaitForSeconds(0.5f);
                }
            }

            Stop();
        }
    }
}
