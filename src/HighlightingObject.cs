/*
 * Makes an overlay sprite blink on top of this object's sprite when asked. On Start it finds an
 * ObjectsHighlighter in the scene and looks in its atlas for a sprite named like this object's
 * current sprite. If one exists, it registers with the highlighter and builds a transparent child
 * carrying that sprite. Highlight pulses the child's alpha in a coroutine. ShouldBeHighlighted
 * asks GameLogicManager.I whether the attached BaseMapObject has an action that is reachable and
 * can be done.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class HighlightingObject : MonoBehaviour
    {
        /// <summary>
        /// Child overlay created in Start; it stays null when Start returns before building it.
        /// </summary>
        private tk2dSprite highlightSprite;
        /// <summary>
        /// A pulse is a fade-in and a fade-out of HIGHLIGHT_DURATION each, repeated HIGHLIGHT_TIMES
        /// times, so one highlight lasts about 3 × 2 × 0.6 = 3.6 seconds.
        /// </summary>
        const float HIGHLIGHT_DURATION = 0.6f;
        const int HIGHLIGHT_TIMES = 3;
        const float HIGHLIGHT_INTERVAL_BETWEEN_TIMES = 0;

        private bool highlightingNow = false;

        private BaseObject currentBaseObj;

        private ObjectsHighlighter objHighlighter;

        // Use this for initialization
        void Start()
        {
            var sprite = GetComponent<tk2dSprite>();
            if (!this.GetComponent<Renderer>().enabled)
            {
                Destroy(this);
            }

            objHighlighter = FindObjectOfType<ObjectsHighlighter>();
            if (objHighlighter == null)
                return;

            // The highlighting atlas must hold a sprite with exactly the same name as this
            // object's current sprite.
            var spriteId = objHighlighter.HighlightingAtlas.GetSpriteIdByName(sprite.CurrentSprite.name);

            //in case no sprite for such object
            if (spriteId == -1)
                return;

            currentBaseObj = GetComponent<BaseMapObject>();

            objHighlighter.RegisterHighlightingObject(this);

            Transform highlightElemTransform = new GameObject("highlightElement").transform;
            highlightElemTransform.parent = transform;
            highlightElemTransform.localPosition = Vector3.zero;
            highlightElemTransform.localRotation = Quaternion.identity;

            highlightSprite = highlightElemTransform.gameObject.AddComponent<tk2dSprite>();
            highlightSprite.Collection = objHighlighter.HighlightingAtlas;
            highlightSprite.spriteId = spriteId;

            // The overlay starts fully transparent, so it stays invisible until a pulse begins.
            var color = highlightSprite.color;
            color.a = 0f;
            highlightSprite.color = color;

            highlightingNow = false;
        }

        public void Highlight()
        {
            if (highlightingNow)
                return;

            // A coroutine cannot be started on an inactive object, so the call is dropped without
            // setting highlightingNow.
            if (!gameObject.activeInHierarchy)
                return;

            StartCoroutine(HighlightCoroutine());
        }

        private IEnumerator HighlightCoroutine()
        {
            highlightingNow = true;
            var highlightSpriteColor = highlightSprite.color;
            for (var i=0;i<HIGHLIGHT_TIMES;i++)
            {
                
                float timePast;
                // Alpha follows elapsed frame time, for example 0.3 s gives 0.5. The loop exits
                // once timePast reaches the duration, so the last frame may leave alpha just below
                // 1.
                for (timePast = 0; timePast < HIGHLIGHT_DURATION; )
                {
                    highlightSpriteColor.a = timePast / HIGHLIGHT_DURATION;
                    highlightSprite.color = highlightSpriteColor;
                    timePast += Time.deltaTime;
                    yield return null;
                }
                
                for (timePast = 0; timePast < HIGHLIGHT_DURATION; )
                {
                    highlightSpriteColor.a = 1 - timePast / HIGHLIGHT_DURATION;
                    highlightSprite.color = highlightSpriteColor;
                    timePast += Time.deltaTime;
                    yield return null;
                }

                // Alpha is forced to exactly 0 after each pulse, because the fade-out loop can
                // stop slightly above zero.
                highlightSpriteColor.a = 0;
                highlightSprite.color = highlightSpriteColor;
                yield return new WaitForSeconds(HIGHLIGHT_INTERVAL_BETWEEN_TIMES);
            }
            highlightingNow = false;
        }

        public bool ShouldBeHighlighted()
        {
            //if object has disabled collider, it means it shouldn't be highlighted

            if (!currentBaseObj.GetComponent<Collider>().enabled)
                return false;

            // After the collider check, the first failing test returns false. An action must
            // exist, a path to it must exist, and the action must be doable.
            var action = GameLogicManager.I.GetAvailableAction(currentBaseObj, true);
            if (action == ActionType.Act_None)
                return false;

            if (!GameLogicManager.I.PathExists(action, currentBaseObj))
                return false;

            return GameLogicManager.I.CheckIfActionCanBeDone(action, currentBaseObj);
        }

    }
}
