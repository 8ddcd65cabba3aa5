/*
 * Writes the localized text for stringId, from LocalizationManager, into a text component on the
 * same object. A tk2dTextMesh is used when present, otherwise a Unity UI Text. Start does this
 * once and ChangeText repeats it on demand. ChangeTextCollectionMenu also chooses the text mesh
 * scale from the text's length.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class LocalizationItem : MonoBehaviour
    {
        /// <summary>
        /// Key into the localization table; an unknown key is shown as is.
        /// </summary>
        public string stringId;

        private void Start()
        {
            tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
            // The text mesh wins when both components exist. Commit makes tk2d rebuild the mesh
            // with the new text.
            if (mesh != null)
            {
                mesh.text = LocalizationManager.GetLocalizedString(stringId);
                mesh.Commit();
                return;
            }

            UnityEngine.UI.Text uiText = GetComponent<UnityEngine.UI.Text>();
            if (uiText)
            {
                uiText.text = LocalizationManager.GetLocalizedString(stringId);
                return;
            }
        }

        public void ChangeText()
        {
            tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
            if (mesh != null)
            {
                mesh.text = LocalizationManager.GetLocalizedString(stringId);
                mesh.Commit();
                return;
            }

            UnityEngine.UI.Text uiText = GetComponent<UnityEngine.UI.Text>();
            if (uiText)
            {
                uiText.text = LocalizationManager.GetLocalizedString(stringId);
                return;
            }
        }

        /// <summary>
        /// title selects the title or body scaling; longer strings get a smaller scale, e.g. a
        /// 50-character body uses 0.4023.
        /// </summary>
        public void ChangeTextCollectionMenu(bool title)
        {
            tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
            if (mesh != null)
            {
                mesh.text = LocalizationManager.GetLocalizedString(stringId);
                if (title == true)
                {
                    // Length is that of the localized text, including any ^ codes inserted by
                    // LocalizationManager. Titles over 15 characters get the smaller scale.
                    if (mesh.text.Length > 15)
                    {
                        mesh.scale = new Vector3(0.3722807f, 0.3722807f, 0);
                        Vector3 scale = mesh.scale;
                        scale.Normalize();
                        mesh.Commit();
                    }
                    else
                    {
                        mesh.scale = new Vector3(0.4522807f, 0.4522807f, 0);
                        mesh.Commit();
                    }
                }
                else
                {
                    // For body text, over 65 characters gets the smallest scale and 46 to 65 the
                    // middle one. Up to 45 characters gets the largest; for example, 70 characters
                    // gives 0.3722807.
                    if (mesh.text.Length > 65)
                    {
                        mesh.scale = new Vector3(0.3722807f, 0.3722807f, 0);
                        mesh.Commit();
                    }
                    else if (mesh.text.Length > 45)
                    {
                        mesh.scale = new Vector3(0.4022807f, 0.4022807f, 0);
                        mesh.Commit();
                    }
                    else
                    {
                        Vector3 scale = mesh.scale;
                        scale.Set(0.4523305f, 0.4523305f, 0);
                        mesh.scale = scale;
                        mesh.Commit();
                    }
                }
                mesh.Commit();
                return;
            }


            // Unity UI Text gets the string with no scale change.
            UnityEngine.UI.Text uiText = GetComponent<UnityEngine.UI.Text>();
            if (uiText)
            {
                uiText.text = LocalizationManager.GetLocalizedString(stringId);
                return;
            }
        }
    }
}
