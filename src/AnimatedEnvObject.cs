/*
 * Adds an optional animated child to an environment decor object. After the base Init shows the
 * static sprite, Init instantiates a matching prefab from EnvironmentManager's
 * AnimatedEnvironmentObjects under this object. It hides the static renderer when that child has
 * its own animator, then starts the child's animators after a random delay of up to five seconds
 * through Invoke. Mushroom sprites are also moved to a fixed depth.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AnimatedEnvObject : BaseEnvObject
    {
        /// <summary>
        /// Animated child made by Init. It is null when no prefab matched, and then no delayed play
        /// is scheduled.
        /// </summary>
        GameObject goWithAnim;

        /// <summary>
        /// Hides the base Init with new, so this version runs only when called through an
        /// AnimatedEnvObject reference, as EnvironmentManager.LoadData does.
        /// </summary>
        public new void Init(EnvironmentType objType)
        {
            base.Init(objType);

            // Picks the first prefab whose name contains the sprite name plus _Animated; for a
            // type Env_X that text is X_Animated.
            GameObject animatedObject = EnvironmentManager.I.AnimatedEnvironmentObjects.Find(
                go => go.name.Contains(GetSpriteName(objType) + "_Animated"));
            if (animatedObject != null)
            {
                goWithAnim = Instantiate(animatedObject, Vector3.zero, Quaternion.identity);
                // Parenting first and then zeroing the local position puts the child exactly on
                // this object.
                goWithAnim.transform.parent = transform;
                goWithAnim.transform.localPosition = Vector3.zero;
                goWithAnim.layer = LayerMask.NameToLayer("BackTexture");

                if (gameObject)
                {
                    if (goWithAnim.GetComponent<DecorAssetAnimator>())
                    {
                        // The child stands in for the static sprite, so the static renderer is
                        // turned off to avoid drawing both.
                        GetComponent<Renderer>().enabled = false;
                    }
                    if (goWithAnim.GetComponent<tk2dSpriteAnimator>())
                    {
                        GetComponent<Renderer>().enabled = false;
                    }
                }
                // Objects loaded together start their animations at different moments.
                PlayWithRandomDelay();
            }

            // Contains also matches longer names such as mushrooms_12, and this runs whether or
            // not an animated child was found.
            if (GetComponent<tk2dSprite>().CurrentSprite.name.Contains("mushrooms_2") ||
                GetComponent<tk2dSprite>().CurrentSprite.name.Contains("mushrooms_3") ||
                GetComponent<tk2dSprite>().CurrentSprite.name.Contains("mushrooms_1"))
            {
                // A z of -470 replaces the y-based depth that EnvironmentManager.LoadData gave
                // this object.
                transform.position = new Vector3(transform.position.x, transform.position.y, -470);
            }
        }

        void PlayWithRandomDelay()
        {
            // Invoke finds the method by its name string, so renaming PlayAfterDelay stops
            // playback without a compile error.
            Invoke("PlayAfterDelay", Random.Range(0f, 5f));
        }

        void PlayAfterDelay()
        {
            // A Unity object tests false once destroyed.
            if (gameObject)
            {
                if (goWithAnim.GetComponent<DecorAssetAnimator>())
                {
                    goWithAnim.GetComponent<DecorAssetAnimator>().Play();
                }
                if (goWithAnim.GetComponent<tk2dSpriteAnimator>())
                {
                    goWithAnim.GetComponent<tk2dSpriteAnimator>().Play();
                }
                if (goWithAnim.GetComponent<DecorAssetWiggleAnimator>())
                {
                    goWithAnim.GetComponent<DecorAssetWiggleAnimator>().Play();
                }
            }
        }

        void SpecialConditionCheck()
        {
            // Writes the current sprite name to the log.
            Debug.Log(GetComponent<tk2dSprite>().CurrentSprite.name + "        ");
        }
    }
}
