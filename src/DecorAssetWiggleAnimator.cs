/*
 * Sways the parent transform about Z, like wind. Play swings it from 0 to angleDeflection over
 * half of TimeSwing. After each TimeDelay pause it swings across the full range to the opposite
 * side over TimeSwing, alternating with no end. Each swing stretches its own duration near the
 * end, so the motion slows as it nears the target angle.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class DecorAssetWiggleAnimator : MonoBehaviour
    {
        public float angleDeflection = 30f;//угол отклонения при дуновении ветра

        public float TimeSwing = 5f; //Время отклонения
        public float TimeDelay = 2f; //Задержка после отклонения
        public float TimeSlowSpeed = 0.02f; //Задержка замедления отклонения

        Transform goParent;
        bool isFirstWiggle = true;
        /// <summary>
        /// Flipped after every swing. When it is false after the pause, the next swing runs from
        /// angleRight to angleLeft; when true, from angleLeft to angleRight.
        /// </summary>
        bool isLastAngleRight = false;

        float angleRight;                           //Переменные углов отклонения ветра
        float angleLeft;

        void Start()
        {
            Init();
        }

        void Init() {
            // The swing rotates the parent transform, not this object directly.
            goParent = gameObject.transform.parent;

            angleRight = angleDeflection;
            angleLeft = -angleDeflection;
        }

        public void Play()
        {
            isLastAngleRight = true;
            // The first swing starts from upright and covers half the range, so it takes half the
            // time to keep its speed equal to later full swings.
            StartCoroutine(PlayWiggle(0, angleDeflection, TimeSwing/2, goParent));
        }

        IEnumerator PlayWiggle(float angleStart, float angleEnd, float time, Transform transform)
        {
            float elapsedTime = 0.0f;

            float zStart = angleStart;
            float zValue = angleStart;
            float starttime = time;
            while (elapsedTime < time)
            {
                elapsedTime += Time.deltaTime;
                zValue = Mathf.Lerp(zStart, angleEnd, (elapsedTime / time));
                transform.localRotation = Quaternion.Euler(0, 0, zValue);
                // Between 2/3 and 3/4 of the current duration, each frame adds TimeSlowSpeed/2
                // while the duration is at most 1.6 times its start; after 3/4 it keeps adding up
                // to 2 times the start. Growing time lowers elapsedTime/time and slows the lerp
                // near its end. With TimeSlowSpeed 0.02, that is 0.01 s added per frame.
                if (elapsedTime > time / 3 * 2 && elapsedTime < time / 4 * 3 && time <= starttime * 1.6)
                {
                    time += TimeSlowSpeed / 2;
                }
                if (elapsedTime > time / 4 * 3 && time <= starttime * 2f)
                {
                    time += TimeSlowSpeed / 2;
                }
                yield return null;
            }

            isLastAngleRight = !isLastAngleRight;
            StartCoroutine(Delay(TimeDelay));
        }

        IEnumerator Delay(float delayTime)
        {
            float elapsedTime = 0.0f;

            while (elapsedTime < delayTime)
            {
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            if (isLastAngleRight)
            {
                StartCoroutine(PlayWiggle(angleLeft, angleRight, TimeSwing, goParent));
            }
            else
            {
                StartCoroutine(PlayWiggle(angleRight, angleLeft, TimeSwing, goParent));
            }
        }
    }
}
