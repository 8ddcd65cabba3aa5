// Stand-in for the 2D Toolkit's tk2dUICamera: marks the camera whose clicks reach tk2dUIItems (the console clicks them directly).
using UnityEngine;

public class tk2dUICamera : MonoBehaviour
{
}
