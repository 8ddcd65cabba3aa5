/*
 * Names four farm crops, from strawberry 0 through pumpkin 3.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum FarmType
    {
        strawberry =0,
        corn,
		grapes,
		pumpkin,
    }
}
