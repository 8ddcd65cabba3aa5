// Stand-in for the 2D Toolkit's tk2dUIBaseItemControl: base of the UI controls that send a message to a target.
using UnityEngine;

/// <summary>
/// In the stand-in also the base of tk2dUIItem and tk2dUIScrollbar, which send their messages
/// the same way.
/// </summary>
public class tk2dUIBaseItemControl : MonoBehaviour
{
	public GameObject sendMessageTarget = null;

	/// <summary>
	/// Sends the named message (if named) to sendMessageTarget.
	/// </summary>
	protected void DoSendMessage(string methodName, object parameter)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
		{
			sendMessageTarget.SendMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}
	}
}
