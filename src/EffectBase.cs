/*
 * Base component for effects: Play and Stop raise the matching start or finish event and then set
 * a playing flag. Subclasses may override both methods to add their own behaviour.
 */
using UnityEngine;

namespace TimeManagerEngine
{

    public class EffectBase : MonoBehaviour
    {
        private bool isCanFinishLevel = true;

        private bool isPlaying;

        public bool IsPlaying
        {
            get
            {
                return isPlaying;
            }
        }

        public bool IsCanFinishLevel
        {
            get
            {
                return isCanFinishLevel;
            }
        }

        public delegate void EffectAction();

        public event EffectAction OnStartEffect;

        public event EffectAction OnFinishEffect;

        public virtual void Play()
        {
            // Handlers run before the flag changes, so on a first play IsPlaying still reads false
            // inside OnStartEffect.
            if (OnStartEffect != null)
            {
                OnStartEffect();
            }
            isPlaying = true;
        }

        public virtual void Stop()
        {
            if (OnFinishEffect != null)
            {
                OnFinishEffect();
            }
            isPlaying = false;
        }
    }
}
