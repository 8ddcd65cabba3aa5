/*
 * Shows one stonehenge part, chosen by additionalInfo_2, in its broken frame; Restore plays
 * sparkles and switches to the normal frame.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Stoneheadge : BaseBuilding
    {
        [HideInInspector]
        public bool isRestore;

        public ParticleSystem sparkleParticles;

        public override void Init(ObjectType objType) {
            base.Init(objType);

            // For additionalInfo_2 = 3 the name is "stonehenge_part_3_broken".
            spriteObject.SetSprite(objectsAtlas, "stonehenge_part_" + additionalInfo_2 + "_broken");
            spriteObject.ForceCreateCollider();
        }

        public void Restore() {
            sparkleParticles.Play();
            spriteObject.SetSprite(objectsAtlas, "stonehenge_part_" + additionalInfo_2 + "_norm");
            spriteObject.ForceCreateCollider();
            isRestore = true;
        }
    }
}
