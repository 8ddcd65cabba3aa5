using UnityEngine;
using TimeManagerEngine;
using System;

namespace TimeManagerEngine
{
    public class WorkPanel : MonoBehaviour
    {
        [SerializeField] private tk2dTextMesh timerLabel;
        [SerializeField] private UnityEngine.UI.Image imageFill;

        // Обновление текста
        public void UpdateTimer(TimeSpan t)
        {
            // Seconds are shown one higher so the countdown reads 00:01 in its last second instead
            // of 00:00; hours count into the minutes.
            int seconds = (int)t.TotalSeconds + 1;
            timerLabel.text = string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        public void UpdateFill(float fullTimeSec, float elapsedTimeSec)
        {
            // Zero or negative elapsed time gives an empty bar; a positive value is not clamped,
            // so elapsed past the full time overfills.
            if (elapsedTimeSec > 0)
            {
                imageFill.fillAmount = elapsedTimeSec / fullTimeSec;
            }
            else
            {
                imageFill.fillAmount = 0;
            }
        }
    }
}
