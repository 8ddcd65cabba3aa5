// Stand-in for the 2D Toolkit's tk2dTextMesh: keeps the text, colour and scale it is given (the console prints the text); draws nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer)), RequireComponent(typeof(MeshFilter))]
public class tk2dTextMesh : MonoBehaviour
{
	/// <summary>
	/// There is no font here: every character is taken as this wide and every line as this high,
	/// in pixels before scale.
	/// </summary>
	private const float CharWidth = 20f;
	private const float LineHeight = 40f;

	[SerializeField]
	private string _text = "";
	[SerializeField]
	private Color _color = Color.white;
	[SerializeField]
	private Vector3 _scale = Vector3.one;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	/// <summary>
	/// Rebuilds the mesh from text, colour and scale; the stand-in draws nothing, so the values
	/// set are already all there is.
	/// </summary>
	public void Commit()
	{
	}

	/// <summary>
	/// The bounds the string would take at this scale, its lower-left corner at the pivot: the
	/// longest line's length in characters by the line count.
	/// </summary>
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = str.Split('\n');
		int longest = 0;
		foreach (string line in lines)
		{
			longest = Mathf.Max(longest, line.Length);
		}
		Vector3 size = new Vector3(longest * CharWidth * _scale.x, lines.Length * LineHeight * _scale.y, 0f);
		return new Bounds(size * 0.5f, size);
	}
}
