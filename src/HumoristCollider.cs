/*
 * Lets a Humorist claim a ProductionBuilding while inside its trigger and release it on exit, so
 * at most one Humorist is recorded per building this way.
 */
using TimeManagerEngine;
using UnityEngine;



    public class HumoristCollider : MonoBehaviour
    {
        public Humorist m_UnitReference;
        public ProductionBuilding target;


        private void OnTriggerEnter(Collider other)
        {
            target = other.gameObject.GetComponent<ProductionBuilding>();
            if (target == null)
                return;

            // A building that already has a Humorist keeps it.
            if (target.CurrentHumorist == null)
                target.CurrentHumorist = m_UnitReference;
        }
        private void OnTriggerExit(Collider other)
        {
            target = other.gameObject.GetComponent<ProductionBuilding>();
            if (target == null)
                return;

            if (target.CurrentHumorist == null)
                return;

            // Only the Humorist that made the claim clears it.
            if (target.CurrentHumorist == m_UnitReference)
                target.CurrentHumorist = null;
        }
    }
