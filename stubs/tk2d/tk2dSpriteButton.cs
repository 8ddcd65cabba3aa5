// Stand-in for the project's tk2dSpriteButton: a button that keeps the state it is given; a disabled one takes no clicks.
using UnityEngine;

/// <summary>
/// The look of a button: kNormal/kDisabled, or NORMAL/ICON for the buttons that show an icon
/// (e.g. muted sound). kDisabled switches off the tk2dUIItem of the same object, so the button
/// takes no clicks; any other state switches it back on.
/// </summary>
public class tk2dSpriteButton : MonoBehaviour
{
	public enum eButtonState
	{
		kNormal,
		kDisabled,
		NORMAL,
		ICON
	}

	[SerializeField]
	private eButtonState buttonState = eButtonState.kNormal;

	/// <summary>
	/// The state last given (the console shows it).
	/// </summary>
	public eButtonState ButtonState
	{
		get { return buttonState; }
		set
		{
			buttonState = value;
			tk2dUIItem item = GetComponent<tk2dUIItem>();
			if (item != null)
			{
				item.enabled = value != eButtonState.kDisabled;
			}
		}
	}
}
