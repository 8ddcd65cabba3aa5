// Stand-in for the project's tk2dOpacityAdapter: keeps the opacity a window fades with; draws nothing.
using UnityEngine;

public class tk2dOpacityAdapter : MonoBehaviour
{
	[SerializeField]
	private Color _opacity = Color.white;

	/// <summary>
	/// Only the alpha counts: the opacity the object's sprites and texts are drawn with.
	/// </summary>
	public Color opacity
	{
		get { return _opacity; }
		set { _opacity = value; }
	}
}
