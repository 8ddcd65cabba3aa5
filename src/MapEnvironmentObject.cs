/*
 * Keeps a map decoration active and, once the player has unlocked its level, restarts its
 * animation after a random delay. The check runs in Start and again on each OnMapButtonUpdate
 * event from MetaMapManager.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class MapEnvironmentObject : MonoBehaviour
    {
        public int levelNum;
        public GameObject envObject;
        public Animation anim;

        // Use this for initialization
        void Start()
        {
            MetaMapManager.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
            HandleOnMapButtonUpdate();
            envObject.SetActive(true);
        }

        void HandleOnMapButtonUpdate()
        {
            if (Player.Instance.MaxAvailableLevel >= levelNum && anim != null)
            {
                StartCoroutine(EI_AnimDelay());
            }
        }

        IEnumerator EI_AnimDelay()
        {
            anim.Stop();
            // A random 0–2 second delay staggers the objects so they don't all animate in step.
            yield return new WaitForSeconds(Random.Range(0.0f, 2.0f));
            anim.Play();
        }
    }
}
