/*
 * Shows or hides collection entries and their matching UI markers by unlock state. Loaditems
 * appends the CollectionItem of each child of objectscollection to items. Checkitems then
 * activates each unlocked pair and deactivates the rest. Start and LoadCollection both run this
 * sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectionManager : MonoBehaviour
    {
        [SerializeField] private GameObject objectscollection;
        [SerializeField] private List<CollectionItem> items;
        [SerializeField] private List<Transform> uiitems;

        
        void Start()
        {
            Loaditems();
            Checkitems();
        }

        void Checkitems()
        {
            // Only indices 0 to 13 are checked, so items and uiitems each need at least fourteen
            // entries, aligned by index.
            for (int i = 0; i < 14; i++)
            {
                if(items[i] != null && items[i].getstatus())
                {
                    items[i].gameObject.SetActive(true);
                    uiitems[i].gameObject.SetActive(true);
                }
                else
                {
                    if (i <= items.Count)
                    {
                        if (items[i] != null)
                        {
                            items[i].gameObject.SetActive(false);
                        }

                        if (uiitems[i] != null)
                        {
                            uiitems[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        
        void Loaditems()
        {
            for (int i = 0; i < objectscollection.transform.childCount;i++)
            {
                // Entries are appended without clearing the list. A child with no CollectionItem
                // adds null, which Checkitems treats as locked.
                items.Add(objectscollection.transform.GetChild(i).GetComponent<CollectionItem>());
            }
        }

        public void LoadCollection()
        {
            Loaditems();
            Checkitems();
        }
    }
}
