/*
 * Moves a cloud sprite rightward at a speed set by its index and wraps it back to a random start
 * on the left once it passes x = 2000.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class SkyCloud : MonoBehaviour
    {
        public int index = 1;

        public tk2dSpriteCollectionData cloudAtlas;
        public tk2dBaseSprite cloudSprite;

        private Vector3 pos = Vector3.zero;

        private float speed;

        // Use this for initialization
        void Start()
        {
            pos = transform.position;
            Init(false);
        }

        public void Init(bool isChangePos = true)
        {
            // The speed is 30 by default, and indices 2, 3 and 4 raise it to 50, 70 and 90.
            speed = 30.0f;
            if (index == 2)
            {
                speed = 50.0f;
            }
            else if (index == 3)
            {
                speed = 70.0f;
            }
            else if (index == 4)
            {
                speed = 90.0f;
            }
            // Start calls Init(false), so the first pass keeps the cloud's placed position.
            if (!isChangePos)
            {
                return;
            }
            // The float Random.Range swaps reversed bounds, so x lands between -3700 and -1700.
            pos.x = Random.Range(-1700f, -3700f);
            // Indices below 3 use the lower band (220–420), and the others use the higher band
            // (450–650).
            if (index < 3)
            {
                pos.y = Random.Range(220f, 420f);
            }
            else
            {
                pos.y = Random.Range(450f, 650f);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Movement uses AppTimer's guiDTime. At speed 30, travelling from -1700 to 2000 (3700
            // units) takes about 123 s.
            pos.x += speed * AppTimer.Instance.guiDTime;
            transform.position = pos;
            if (pos.x >= 2000f)
            {
                Init();
            }
        }
    }
}
