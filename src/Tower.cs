/*
 * Shows the tower sprite at Init. Restore changes no sprite; it only turns on the serialized
 * signal object and sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Tower : BaseBuilding
    {
        [HideInInspector]
        public bool isRestore;

        [SerializeField]
        private GameObject signal;

        public override void Init(ObjectType objType) {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "tower");
            spriteObject.ForceCreateCollider();
        }

        public void Restore() {
            signal.SetActive(true);
            isRestore = true;
        }
    }
}
