using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Points the panels that appear in several scenes (settings, profiles, confirm...) to the
	/// window manager of the scene they are in, so they can hide themselves or switch to another
	/// window.
	/// </summary>
	public class wqSingleWindowManager : wqLocalSingletonBehaviour<wqSingleWindowManager>
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		// The scene's window manager
		public wqWindowManager wndManager;
	}
}
