// Stand-in for the 2D Toolkit's tk2dSpriteDefinition: one sprite of a collection, its name and geometry.
using System;
using UnityEngine;

/// <summary>
/// A sprite's name and mesh data. The defaults are a blank placeholder quad one unit wide, centred
/// on the pivot, vertices in tk2d's order (bottom-left, bottom-right, top-left, top-right).
/// </summary>
[Serializable]
public class tk2dSpriteDefinition
{
	public string name = "";
	public Vector3[] positions = new Vector3[]
	{
		new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f),
		new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f)
	};
	public Vector3[] normals = new Vector3[0];
	public Vector4[] tangents = new Vector4[0];
	public Vector2[] uvs = new Vector2[]
	{
		new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f)
	};
	public int[] indices = new int[] { 0, 3, 1, 2, 3, 0 };
	public Material materialInst;
	/// <summary>
	/// Centre and size of the untrimmed sprite.
	/// </summary>
	public Vector3[] untrimmedBoundsData = new Vector3[] { Vector3.zero, new Vector3(1f, 1f, 0f) };
	/// <summary>
	/// Size of one texel in local units.
	/// </summary>
	public Vector2 texelSize = new Vector2(1f, 1f);
}
