/*
 * Plays the "Show" clip on its Animation when the window starts showing, and the "Hide" clip once
 * showing finishes.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class LoadingPanel : wqWindowCustomClip
    {
        private Animation m_Animation;
        private bool m_Show;
        private bool m_Hide;

        protected override void OnStartShow()
        {
            m_Animation.Play("Show");
        }
        
        protected override void OnFinishShow()
        {
            m_Animation.Play("Hide");
        }
    }
}
