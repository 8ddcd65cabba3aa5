/*
 * Drives a fog sprite's alpha and scale from two shared wqCustomClip curves held by
 * ObjectsManager.I. Each channel plays forward to the clip's end, then backward to 0, with its own
 * time, direction and speed. The sprite falls back to the one on this object, and the component
 * disables itself if there is none.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class FogAnimation : MonoBehaviour
    {
        public tk2dBaseSprite sprite;
        [SerializeField][Tooltip("x -- curTime\ny -- sign\nz -- time scale")]
        Vector3 alphaTimeInfo;
        [SerializeField][Tooltip("x -- curTime\ny -- sign\nz -- time scale")]
        Vector3 scaleTimeInfo;
        wqCustomClip clip_alpha;
        wqCustomClip clip_scale;

        void OnEnable()
        {
            clip_alpha = ObjectsManager.I.clip_fog_alpha;
            clip_scale = ObjectsManager.I.clip_fog_scale;

            // Each enable restarts both channels at time 0 moving forward; a zero speed defaults
            // to 1.
            ResetTimeInfo(ref alphaTimeInfo);
            ResetTimeInfo(ref scaleTimeInfo);

            if (sprite == null)
            {
                sprite = GetComponent<tk2dBaseSprite>();
                if (sprite == null)
                {
                    enabled = false;
                    return;
                }
            }
        }

        void OnDisable()
        {

        }

        void Update()
        {
            if (clip_alpha != null)
            {
                sprite.alpha = clip_alpha.GetAlphaValue(alphaTimeInfo.x);
                IncCurTime(ref alphaTimeInfo, clip_alpha);
            }

            if (clip_scale != null)
            {
                sprite.scale = clip_scale.GetScale(scaleTimeInfo.x);
                IncCurTime(ref scaleTimeInfo, clip_scale);
            }
        }

        void IncCurTime(ref Vector3 timeInfo, wqCustomClip clip)
        {
            // Dropping below 0 while running backward turns the channel forward again from 0.
            if (timeInfo.x < 0)
            {
                timeInfo.x = 0;
                timeInfo.y = 1;
            }

            // Past the clip end, time clamps to MaxAnimTime and the direction turns backward.
            // Example with MaxAnimTime 2 and speed 1: time climbs to 2, falls to 0, and repeats.
            if (clip.IsAnimFinished(timeInfo.x))
            {
                timeInfo.x = clip.MaxAnimTime;
                timeInfo.y = -1;
            }

            // Advances by frame time multiplied by speed and direction.
            timeInfo.x += (Time.deltaTime * timeInfo.z * timeInfo.y);
        }

        void ResetTimeInfo(ref Vector3 timeInfo)
        {
            timeInfo.x = 0;
            timeInfo.y = 1;
            if (Mathf.Approximately(timeInfo.z, 0))
            {
                timeInfo.z = 1f;
            }
        }
    }
}
