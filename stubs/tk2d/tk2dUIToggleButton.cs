// Stand-in for the 2D Toolkit's tk2dUIToggleButton: an on/off switch flipped by a click on its item.
using UnityEngine;

/// <summary>
/// A click on uiItem flips IsOn; any change of IsOn sends SendMessageOnToggleMethodName to
/// sendMessageTarget with the toggle as argument.
/// </summary>
public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	public tk2dUIItem uiItem;
	public string SendMessageOnToggleMethodName = "";
	[SerializeField]
	private bool isOn = true;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn != value)
			{
				isOn = value;
				DoSendMessage(SendMessageOnToggleMethodName, this);
			}
		}
	}

	private void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick += ButtonClick;
		}
	}

	private void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick -= ButtonClick;
		}
	}

	private void ButtonClick()
	{
		IsOn = !IsOn;
	}
}
