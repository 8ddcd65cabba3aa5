// Stand-in for the 2D Toolkit's tk2dTiledSprite: a sprite tiled over a size it keeps; draws nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer)), RequireComponent(typeof(MeshFilter))]
public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField]
	private Vector2 _dimensions = new Vector2(50.0f, 50.0f);

	/// <summary>
	/// Width and height of the tiled area, in pixels.
	/// </summary>
	public Vector2 dimensions
	{
		get { return _dimensions; }
	}
}
