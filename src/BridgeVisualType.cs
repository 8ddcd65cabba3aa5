/*
 * Two-valued choice of bridge appearance: left is 0, right is 1.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum BridgeVisualType
    {
        left,
        right
    }
}
