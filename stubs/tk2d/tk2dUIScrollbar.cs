// Stand-in for the 2D Toolkit's tk2dUIScrollbar: a slider whose value (0..1) the console or the code sets.
using System;
using UnityEngine;

/// <summary>
/// A change of Value raises OnScroll and sends SendMessageOnScrollMethodName to sendMessageTarget
/// with the scrollbar as argument.
/// </summary>
public class tk2dUIScrollbar : tk2dUIBaseItemControl
{
	public string SendMessageOnScrollMethodName = "";
	[SerializeField]
	private float percent = 0f;

	public event Action<tk2dUIScrollbar> OnScroll;

	/// <summary>
	/// The thumb's position, clamped to 0..1.
	/// </summary>
	public float Value
	{
		get { return percent; }
		set
		{
			float newPercent = Mathf.Clamp(value, 0f, 1f);
			if (newPercent != percent)
			{
				percent = newPercent;
				if (OnScroll != null)
				{
					OnScroll(this);
				}
				DoSendMessage(SendMessageOnScrollMethodName, this);
			}
		}
	}
}
