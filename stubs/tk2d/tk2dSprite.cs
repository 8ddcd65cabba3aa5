// Stand-in for the 2D Toolkit's tk2dSprite: the plain sprite (see tk2dBaseSprite).
using UnityEngine;

[RequireComponent(typeof(MeshRenderer)), RequireComponent(typeof(MeshFilter))]
public class tk2dSprite : tk2dBaseSprite
{
}
