/*
 * Cross-fades a sprite clip's frames instead of flipping them. Awake hides this object's own
 * renderer and builds two child sprites, one for the current frame and one for the next. Play
 * fades the current sprite out and the next one in over TimeFade seconds. When both fade
 * coroutines end, a TimeDelay wait runs, and then the following frame pair fades, wrapping to
 * frame 0 after the last. Both sprites get new frames before each fade rather than being swapped.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class DecorAssetAnimator : tk2dSpriteAnimator
    {
        ValueDecorAssetAnimator valueDecorAssetAnimator;
        /// <summary>
        /// Default hold time between fades, replaced from ValueDecorAssetAnimator when that
        /// component is present.
        /// </summary>
        float TimeDelay = 6f;
        float TimeFade = 3f;

        tk2dSprite sprite1;
        tk2dSprite sprite2;

        int frameCount;
        int nextFrameNum;
        int currentFrameNum;

        tk2dSprite spriteCurrent;
        tk2dSprite spriteNext;

        /// <summary>
        /// Counts fade coroutines that have ended; the hold starts only when both fades of a step
        /// are done.
        /// </summary>
        int finishedFadeCount = 0;

        void Awake()
        {
            // The animator's own renderer is hidden, so only the two child sprites are drawn.
            if(GetComponent<Renderer>()){
                GetComponent<Renderer>().enabled = false;
            }

            Init();
        }

        void Init()
        {
            valueDecorAssetAnimator = GetComponent<ValueDecorAssetAnimator>();

            if(valueDecorAssetAnimator != null)
            {
                TimeDelay = valueDecorAssetAnimator.TimeDelay;
                TimeFade = valueDecorAssetAnimator.TimeFade;
            }

            // A cross-fade needs at least two frames; with fewer, the child sprites are not
            // created.
            if (DefaultClip.frames.Length < 2)
            {
                Debug.LogError("DecorAssetAnimator.Init() Clip " + DefaultClip.name + " have 1 or 0 frames!");
                return;
            }

            GameObject go = new GameObject("Sprite1", new System.Type[] { typeof(MeshRenderer), typeof(tk2dSprite) });
            go.transform.SetParent(gameObject.transform);
            go.transform.localPosition = Vector3.zero;
            // Both children sit on the BackTexture layer at the parent's origin, so they overlap
            // exactly.
            go.layer = LayerMask.NameToLayer("BackTexture");
            sprite1 = go.GetComponent<tk2dSprite>();

            GameObject go2 = new GameObject("Sprite2", new System.Type[] { typeof(MeshRenderer), typeof(tk2dSprite) });
            go2.transform.SetParent(gameObject.transform);
            go2.transform.localPosition = Vector3.zero;
            go2.layer = LayerMask.NameToLayer("BackTexture");
            sprite2 = go2.GetComponent<tk2dSprite>();

            frameCount = DefaultClip.frames.Length;

            // Example with 3 frames: the steps fade 0 to 1, then 1 to 2, then 2 to 0, then 0 to 1
            // again.
            nextFrameNum = 1;
            currentFrameNum = 0;

            spriteCurrent = sprite1;
            spriteNext = sprite2;

            spriteCurrent.SetSprite(DefaultClip.frames[0].spriteCollection, DefaultClip.frames[0].spriteId);
            spriteCurrent.alpha = 1;

            spriteNext.SetSprite(DefaultClip.frames[1].spriteCollection, DefaultClip.frames[1].spriteId);
            spriteNext.alpha = 0;
        }

        public void Play() {
            PlayNextFrame(TimeFade);
        }

        void PlayNextFrame(float time)
        {
            // Frames are assigned from the indices before they advance, so this step shows the
            // pair chosen by the previous step.
            spriteCurrent.SetSprite(DefaultClip.frames[currentFrameNum].spriteCollection, DefaultClip.frames[currentFrameNum].spriteId);
            spriteNext.SetSprite(DefaultClip.frames[nextFrameNum].spriteCollection, DefaultClip.frames[nextFrameNum].spriteId);

            StartCoroutine(ChangeAlpha(1, 0, time, spriteCurrent));
            StartCoroutine(ChangeAlpha(0, 1, time, spriteNext));

            currentFrameNum = nextFrameNum;
            // Wraps to 0 when the next index would run past the clip.
            if (nextFrameNum + 1 >= DefaultClip.frames.Length)
            {
                nextFrameNum = 0;
            }
            else
            {
                nextFrameNum++;
            }
        }

        void CheckStartDelay()
        {
            if (finishedFadeCount >= 2)
            {
                // The counter is reset before the hold, so the next step counts only its own two
                // fades.
                finishedFadeCount = 0;
                StartCoroutine(Delay(TimeDelay));
            }
        }

        IEnumerator ChangeAlpha(float startAlpha, float endAlpha, float time, tk2dSprite sprite)
        {
            float elapsedTime = 0.0f;

            // The first loop pass runs in this same call and overwrites this value with the lerped
            // one before any frame is drawn.
            sprite.alpha = 0.0f;

            while (elapsedTime < time)
            {
                elapsedTime += Time.deltaTime;
                // elapsedTime can overshoot time on the last pass; Mathf.Lerp clamps the fraction
                // to 1, so alpha ends exactly at endAlpha.
                sprite.alpha = Mathf.Lerp(startAlpha, endAlpha, (elapsedTime / time));
                yield return null;
            }

            finishedFadeCount++;
            CheckStartDelay();
        }

        IEnumerator Delay(float delayTime)
        {
            float elapsedTime = 0.0f;

            while (elapsedTime < delayTime)
            {
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            // After the hold the next frame pair fades, so the loop continues with no end.
            PlayNextFrame(TimeFade);
        }
    }
}
