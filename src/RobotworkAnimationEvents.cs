/*
 * Gives animation events two stun hooks by name, next to a Robotwork reference; neither hook runs
 * code.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class RobotworkAnimationEvents : MonoBehaviour
    {
        public Robotwork target;


        public void StunObject()
        {

        }
        public void StunAnimFinished()
        {

        }
    }



}
