/*
 * Hover tooltip for a difficulty button. While the pointer is over the button, the parent
 * ComplexityPanel's info panel appears beside it with the text for relaxed, normal or hard mode.
 * The tooltip is hidden again when the pointer leaves.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    [RequireComponent(typeof(tk2dUIItem))]
    public class complexitybutton : MonoBehaviour
    {
        public int complexity;
        private bool showed;
        private Transform Infopanel;
        private ComplexityPanel complexityPanel;

        void Start()
        {
            // Both lookups expect a ComplexityPanel on the direct parent.
            Infopanel = transform.parent.GetComponent<ComplexityPanel>().InfoPanel;
            complexityPanel = transform.parent.GetComponent<ComplexityPanel>();
        }

        void OnMouseOver()
        {
            // Unity calls OnMouseOver on every frame the pointer stays over the object, so showed
            // limits the update to the first frame until OnMouseExit resets it.
            if (showed == false)
            {
                switch (complexity)
                {
                    case 1:
                        Infopanel.gameObject.SetActive(true);
                        // The LocalizationItem sits on the info panel's sixth child (index 5), and
                        // ChangeText applies the new string id.
                        Infopanel.transform.GetChild(5).GetComponent<LocalizationItem>().stringId = "options_txt_relaxed_mode";
                        Infopanel.transform.GetChild(5).GetComponent<LocalizationItem>().ChangeText();
                        // The panel is placed 500 units to the right of the button at the same y;
                        // the two-argument Vector3 sets z to 0.
                        Infopanel.position = new Vector3(transform.position.x + 500, transform.position.y);
                        showed = true;
                        break;
                    case 2:
                        Infopanel.gameObject.SetActive(true);
                        Infopanel.transform.GetChild(5).GetComponent<LocalizationItem>().stringId = "options_txt_normal_mode";
                        Infopanel.transform.GetChild(5).GetComponent<LocalizationItem>().ChangeText();
                        Infopanel.position = new Vector3(transform.position.x + 500, transform.position.y);
                        showed = true;
                        break;
                    case 3:
                        Infopanel.gameObject.SetActive(true);
                        Infopanel.transform.GetChild(5).GetComponent<LocalizationItem>().stringId = "options_txt_hard_mode";
                        Infopanel.transform.GetChild(5).GetComponent<LocalizationItem>().ChangeText();
                        Infopanel.position = new Vector3(transform.position.x + 500, transform.position.y);
                        showed = true;
                        break;
                    // Values other than 1, 2 or 3 show nothing.
                    default:
                        break;
                }
            }
        }

        void OnMouseExit()
        {
            Infopanel.gameObject.SetActive(false);
            showed = false;
        }
    }
}
