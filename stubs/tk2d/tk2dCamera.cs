// Stand-in for the 2D Toolkit's tk2dCamera: the pixel-perfect camera; shows nothing.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
