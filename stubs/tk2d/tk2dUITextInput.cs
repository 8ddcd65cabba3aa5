// Stand-in for the 2D Toolkit's tk2dUITextInput: a text field the console types into.
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
	/// <summary>
	/// Shown in place of the text while the field is empty.
	/// </summary>
	public string emptyDisplayText = "";
	[SerializeField]
	private string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
