using System;

namespace TimeManagerEngine
{
	/// <summary>
	/// What the next confirm or message panel shows and does. The caller sets the texts and
	/// callbacks, then switches to the panel, which reads them when it starts showing and calls
	/// the callback of the button pressed.
	/// </summary>
	public static class GUIPanelsParams
	{
		// Confirm panel (ConfirmPanel)
		public static string confirmTitle;
		public static string confirmBody;
		public static Action OnConfirmYes;
		public static Action OnConfirmNo;

		// Message panel (MessagePanel)
		public static string messageTitle;
		public static string messageBody;
		public static Action OnMessageOk;
	}
}
