// Stand-in for the 2D Toolkit's tk2dUIItem: a clickable item; a click (from the console or the code) raises its events and sends its messages.
using System;
using UnityEngine;

/// <summary>
/// A button area. A click raises OnDown, OnUp and OnClick in that order, and after each its
/// message (if named) is sent to sendMessageTarget with the item as argument; the release
/// message comes last.
/// </summary>
public class tk2dUIItem : tk2dUIBaseItemControl
{
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnHoverOver;
	public event Action OnHoverOut;

	/// <summary>
	/// A whole click on the item: pressed, released and clicked.
	/// </summary>
	public void SimulateClick()
	{
		SimulateDown();
		SimulateRelease();
	}

	/// <summary>
	/// For the console: the button is pressed and held.
	/// </summary>
	public void SimulateDown()
	{
		if (OnDown != null)
		{
			OnDown();
		}
		DoSendMessage(SendMessageOnDownMethodName, this);
	}

	/// <summary>
	/// For the console: the held button is let go over the item, which clicks it.
	/// </summary>
	public void SimulateRelease()
	{
		if (OnUp != null)
		{
			OnUp();
		}
		DoSendMessage(SendMessageOnUpMethodName, this);
		if (OnClick != null)
		{
			OnClick();
		}
		DoSendMessage(SendMessageOnClickMethodName, this);
		DoSendMessage(SendMessageOnReleaseMethodName, this);
	}

	/// <summary>
	/// For the console: the pointer enters the item.
	/// </summary>
	public void SimulateHoverOver()
	{
		if (OnHoverOver != null)
		{
			OnHoverOver();
		}
	}

	/// <summary>
	/// For the console: the pointer leaves the item.
	/// </summary>
	public void SimulateHoverOut()
	{
		if (OnHoverOut != null)
		{
			OnHoverOut();
		}
	}
}
