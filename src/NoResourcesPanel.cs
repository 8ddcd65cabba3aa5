/*
 * Keeps a floating panel on screen each frame. Start reads the main camera's left and right world
 * edges once. Update then pushes the parent transform back below a top line and inside those
 * edges, measuring by this object's position and the background sprite's width.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class NoResourcesPanel : MonoBehaviour
    {
        public GameIconView[] icon;
        public tk2dTextMesh[] textValue;

        public Transform TopPanelLine;

        float xMin, xMax, yMin, yMax;
        Camera gameCamera;



        public tk2dTiledSprite background;
        void Start()
        {
            CameraBorders();
        }

        void Update()
        {
            if (enabled)
            {
                // The parent is held at least 150 units below TopPanelLine; the two-argument
                // Vector3 sets z to 0.
                if (transform.parent.transform.position.y + 150 > TopPanelLine.position.y)
                    transform.parent.transform.position = new Vector3(transform.parent.transform.position.x, TopPanelLine.position.y - 150);
                // Example: with xMin -640 and width 200 this triggers once this x reaches -537,
                // and the parent moves to x -510, 30 units inside the edge.
                if (transform.position.x - (background.dimensions.x / 2 + 3) <= xMin)
                    transform.parent.transform.position = new Vector3((xMin + background.dimensions.x / 2)+30, transform.parent.transform.position.y);
                if (transform.position.x + (background.dimensions.x / 2 + 3) >= xMax)
                    transform.parent.transform.position = new Vector3((xMax - background.dimensions.x / 2)-30, transform.parent.transform.position.y);
            }
        }
        void CameraBorders()
        {
            gameCamera = Camera.main;
            xMin = gameCamera.ViewportToWorldPoint(new Vector3(0, 0)).x;
            xMax = gameCamera.ViewportToWorldPoint(new Vector3(1, 0)).x;
            yMin = gameCamera.ViewportToWorldPoint(new Vector3(0, 0)).y;
            yMax = gameCamera.ViewportToWorldPoint(new Vector3(0, 1)).y;
        }
        
    }
}
