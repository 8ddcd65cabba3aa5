/*
 * Holds an icon and a text value, which EffectResourcesGroup fills.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectResource : EffectDefault
    {
       public GameIconView icon;
       public tk2dTextMesh value;
    }
}
