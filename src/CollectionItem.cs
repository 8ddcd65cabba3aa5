/*
 * Reads and sets one collection entry's unlock flag at index id in
 * Player.Instance.collectionitemUnlock. Open sets the flag to 1 and starts the "get" animation.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectionItem : MonoBehaviour
    {
        [SerializeField] private int id;
        [SerializeField] private string itname;
        [SerializeField] private bool status;

        public bool getstatus()
        {
            // Values below 1 count as locked. The status field is rewritten from the array on each
            // call.
            if (Player.Instance.collectionitemUnlock[id] < 1)
            {
                status = false;
            }
            else
            {
                status = true;
            }
            return status;
        }

        public void Open()
        {
            Player.Instance.collectionitemUnlock[id] = 1;
            GetComponent<Animator>().SetBool("get",true);
        }

        public int getid()
        {
            return id;
        }

        public string getitname()
        {
            return itname;
        }
        
    }
}
