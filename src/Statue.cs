/*
 * Shows a broken statue at Init. Restore swaps in the whole sprite, rebuilds its collider, turns
 * on the signal object and sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{

    public class Statue : BaseBuilding
    {
        [HideInInspector]
        public bool isRestore;

        public GameObject signal;

        public override void Init(ObjectType objType) {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "statue_broken");
            spriteObject.ForceCreateCollider();
        }

        public void Restore() {
            spriteObject.SetSprite(objectsAtlas, "statue");
            spriteObject.ForceCreateCollider();
            signal.SetActive(true);
            isRestore = true;
        }
    }
}
