/*
 * Flies an item icon along an arc from one point to another. It shows the item's look through
 * Obstacle.Init, trails star particles, and then stops itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectItemFly : EffectBase
    {

        public ParticleSystem starParticles;
        public Obstacle obstacle;

        public void Play(Vector3 from, Vector3 to, ObjectType type)
        {
            Play();
            obstacle.Init(type);
            StartCoroutine(Flying(from, to));
        }

        IEnumerator Flying(Vector3 from, Vector3 to)
        {
            // Both ends take the depth of to, so the arc lies in one plane and distance ignores z.
            from.z = to.z;
            Vector3 fly_direction = to - from;
            float distance = fly_direction.magnitude;
            fly_direction.Normalize();
            Vector3 middle_pnt = from + fly_direction * (distance / 2);
            // The control point is the midpoint raised to 100 above the higher end. Example: (0,0)
            // to (200,0) gives (100,100), and at t=0.5 the curve is at (100,50).
            middle_pnt.y = Mathf.Max(from.y, to.y) + 100 ;

            float curr_distance = 0;
            Vector3 delta_pos = Vector3.zero;
            Vector3 new_pos = Vector3.zero;

            starParticles.Play();
            // Progress grows by 350 per unit of guiDTime along the straight line. t can pass 1 on
            // the last frame, so the icon is snapped to to afterwards. Equal ends give a distance
            // of 0 and skip the loop.
            while (curr_distance < distance)
            {
                delta_pos = fly_direction * 350 * AppTimer.Instance.guiDTime;
                curr_distance += delta_pos.magnitude;

                new_pos = GetCurveValue(from, middle_pnt, to, curr_distance/distance);
                transform.position = new_pos;

                yield return 0;
            }
            transform.position = to;

            yield return new WaitForSeconds(0.15f);
            starParticles.Stop();

            Stop();
        }

        /// <summary>
        /// Quadratic Bézier: _t of 0 gives _p0, _t of 1 gives _p2, and values between bend toward
        /// _p1.
        /// </summary>
        static Vector3 GetCurveValue(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
        {
            return _p0 * (1 - _t) * (1 - _t) + _p1 * (2 * _t) * (1 - _t) + _p2 * _t * _t;
        }
    }
}
