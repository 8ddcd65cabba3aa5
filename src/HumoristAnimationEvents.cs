/*
 * Gives animation events two stun hooks by name, next to a Humorist reference; neither hook runs
 * code.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class HumoristAnimationEvents : MonoBehaviour
    {
        public Humorist target;


        public void StunObject()
        {

        }
        public void StunAnimFinished()
        {

        }
    }



}
