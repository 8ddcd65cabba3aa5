/*
 * Receives animation events on the worker's model and forwards them to the target Worker's effect
 * methods. It adds the build sound after the hammer effect and plays the farming sound for the
 * take event.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class WorkerAnimationEvents : MonoBehaviour
    {
        public Worker target;

        public void Spawn_PickEffect()
        {
            target.Spawn_PickEffect();
        }
        public void Spawn_HummerEffect()
        {
            target.Spawn_HummerEffect();
            AudioManager.I.PlaySound(AudioClipId.sound_worker_build);
        }
        public void Spawn_AxeEffect()
        {
            target.Spawn_AxeEffect();
        }
        public void Spawn_TakeEffect()
        {
            AudioManager.I.PlaySound(AudioClipId.sound_farming_resources);
        }
    }
}
