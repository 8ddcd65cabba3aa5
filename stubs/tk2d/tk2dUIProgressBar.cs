// Stand-in for the 2D Toolkit's tk2dUIProgressBar: a bar that keeps its fill (0..1); draws nothing.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField]
	private float percent = 0f;

	/// <summary>
	/// The filled fraction, clamped to 0..1.
	/// </summary>
	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp(value, 0f, 1f); }
	}
}
