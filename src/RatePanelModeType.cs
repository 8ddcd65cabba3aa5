/*
 * Three rate-panel display modes, each with an explicit value from 0 to 2.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum RatePanelModeType
    {
        NeedShow = 0,
        NeedShowOverFive = 1,
        NotNeedShow = 2,
    }
}
