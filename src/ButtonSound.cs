/*
 * Plays the button-click sound through AudioManager each time the tk2dUIItem on the same object is
 * clicked.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ButtonSound : MonoBehaviour
    {
        tk2dUIItem item;
        void Awake()
        {
            item = GetComponent<tk2dUIItem>();
            item.OnClick += OnClick;
        }
        void OnClick()
        {
            AudioManager.I.PlaySound(AudioClipId.sound_btn_click, 0);
        }
    }

}
