/*
 * Waits until BoostsManager has a non-empty boost list, then enables each listed boost item only
 * if its boost is available.
 */
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class BoostsPanel : MonoBehaviour {
        [SerializeField]
        private List<UIBoostItem> boostItems;

        // Use this for initialization
        private IEnumerator Start () {
            // The check runs once per frame, and the items keep their authored state until the
            // list fills.
            while (BoostsManager.I.boosts == null || BoostsManager.I.boosts.Count == 0)
            {
                yield return null;
            }
            foreach (UIBoostItem boostItem in boostItems)
            {
                boostItem.gameObject.SetActive(boostItem.boost.isAvailable);
            }

        }


    }
}
