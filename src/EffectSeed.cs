/*
 * Flies a magic-tree seed sprite along an arc from one point to another, with trailing star
 * particles. The seed index picks the sprite, so index 3 shows seed_magic_tree_3. After landing,
 * the particles keep going for two seconds, then stop, and Stop comes half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectSeed : EffectBase
    {
        public tk2dSpriteCollectionData seedAtlas;
        public tk2dSprite seedSprite;
        public ParticleSystem starParticles;

        public void Play(Vector3 from, Vector3 to, int seedIndex)
        {
            Play();
            seedSprite.SetSprite(seedAtlas, "seed_magic_tree_" + seedIndex.ToString());
            StartCoroutine(Flying(from, to));
        }

        IEnumerator Flying(Vector3 from, Vector3 to)
        {
            // Both ends share the depth of to, so distance and the arc ignore z.
            from.z = to.z;
            Vector3 fly_direction = to - from;
            float distance = fly_direction.magnitude;
            fly_direction.Normalize();
            Vector3 middle_pnt = from + fly_direction * (distance / 2);
            // The control point sits 200 above the higher end, twice the height EffectItemFly
            // uses.
            middle_pnt.y = Mathf.Max(from.y, to.y) + 200;

            float curr_distance = 0;
            Vector3 delta_pos = Vector3.zero;
            Vector3 new_pos = Vector3.zero;

            starParticles.Play();
            while (curr_distance < distance)
            {
                // The seed moves 900 per unit of guiDTime, so a path 900 long needs about 1 of
                // accumulated guiDTime. t can pass 1 on the last frame, so the seed is snapped to
                // to after the loop; equal ends skip the loop.
                delta_pos = fly_direction * 900 * AppTimer.Instance.guiDTime;
                curr_distance += delta_pos.magnitude;

                new_pos = GetCurveValue(from, middle_pnt, to, curr_distance/distance);
                transform.position = new_pos;

                yield return 0;
            }
            transform.position = to;

            yield return new WaitForSeconds(2f);
            starParticles.Stop();
            yield return new WaitForSeconds(0.5f);
            Stop();
        }

        /// <summary>
        /// Quadratic Bézier from _p0 to _p2, bent toward _p1.
        /// </summary>
        static Vector3 GetCurveValue(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
        {
            return _p0 * (1 - _t) * (1 - _t) + _p1 * (2 * _t) * (1 - _t) + _p2 * _t * _t;
        }
    }
}
