/*
 * Lets a Robotwork claim a ProductionBuilding while inside its trigger and release it on exit, so
 * at most one Robotwork is recorded per building this way.
 */
using TimeManagerEngine;
using UnityEngine;



    public class RobotworkCollider : MonoBehaviour
    {
    public Robotwork m_UnitReference;
    public ProductionBuilding target;


    private void OnTriggerEnter(Collider other)
    {
        target = other.gameObject.GetComponent<ProductionBuilding>();
        if (target == null)
            return;

        // A building that already has a Robotwork keeps it.
        if (target.CurrentRobotwork == null)
            target.CurrentRobotwork = m_UnitReference;



    }
    private void OnTriggerExit(Collider other)
    {
        target = other.gameObject.GetComponent<ProductionBuilding>();
        if (target == null)
            return;

        if (target.CurrentRobotwork == null)
            return;

        // Only the claiming unit clears the slot.
        if (target.CurrentRobotwork == m_UnitReference)
            target.CurrentRobotwork = null;
    }
}
