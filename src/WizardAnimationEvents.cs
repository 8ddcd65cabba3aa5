/*
 * Forwards the cast animation's two events to its Wizard and plays the cast sound when the effect
 * spawns.
 */
using UnityEngine;


namespace TimeManagerEngine
{
    public class WizardAnimationEvents : MonoBehaviour
    {
        public Wizard target;

        //http://docs.unity3d.com/Manual/AnimationEventsOnImportedClips.html
        public void SpawnCastEffect()
        {
            target.SpawnCastEffect();
            // Played here because the wizard's action-sound hook is empty.
            AudioManager.I.PlaySound(AudioClipId.sound_druid_cast, 0);
        }

        public void CastEffectEnded()
        {
            // Lets the wizard's work loop end.
            target.CastEffectEnded();
        }
    }
}
