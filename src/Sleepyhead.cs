/*
 * Places a sleeping figure on its path point and turns its model to face the spawn point. It also
 * plays a death animation and removes the figure after a fixed ten-second delay.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Sleepyhead : BaseMapObject {
        public Animator animator;
        public Transform modelPivot;
        public Renderer renderer_pathBlocker;

        public override void Init(ObjectType objType) {
            base.Init(objType);

            transform.position = objectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
            transform.localEulerAngles = new Vector3(-30f, 0f, 0f);
            
            Vector3 point = modelPivot.localPosition;
            Vector3 direction = spawnPoint;
            point.z = spawnPoint.z;
            direction -= point;
            direction.Normalize();

            // Acos gives an unsigned 0–180° angle from up, and the sign is taken from x, so
            // direction (1,0,0) yields 90° and (-1,0,0) yields -90°.
            float angle = Mathf.Acos(Vector3.Dot(direction, Vector3.up)) * Mathf.Rad2Deg;

            if (direction.x < 0) {
                angle *= -1;
            }

            modelPivot.localEulerAngles = new Vector3(0, angle, 0);
        }
        
        public void PlayDeathAnim() {
            GetComponent<Collider>().enabled = false;
            uiItem.enabled = false;
            animator.Play("sleepDead");
        }

        public override bool DeInit(bool destroy, float destroyDelay) {
            // Any delay the caller passes is replaced with 10 seconds.
            destroyDelay = 10f;

            return base.DeInit(destroy, destroyDelay);
        }
    }
}
