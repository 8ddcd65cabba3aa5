using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class CopyrightText : MonoBehaviour
    {
        public tk2dTextMesh copyrightText;
        public tk2dTextMesh m_CopyrightText;

        public Text UI_copyrightText;
        public Text UI_m_CopyrightText;

        public bool credits = false;

        private void Start()
        {
            if(credits == false)
            {
                if(copyrightText)
                {
                    copyrightText.text = ProjectSettings.I.copyright;
                    copyrightText.Commit();
                }
                else
                {
                    m_CopyrightText = GetComponent<tk2dTextMesh>();
                    if(m_CopyrightText)
                    {
                        m_CopyrightText.text = ProjectSettings.I.copyright;
                    }
                }
            }
            else
            {              
                // In credits mode only a Unity UI Text on this GameObject is filled, found with
                // GetComponent; if there is none, nothing is written.
                UI_m_CopyrightText = GetComponent<Text>();
                if (UI_m_CopyrightText)
                {
                    UI_m_CopyrightText.text = ProjectSettings.I.copyright;
                }
            }
        }
    }
}
