// Stand-in for the Crosstales File Browser: no dialog can be shown, so a save answers a path in the persistent data folder.
using System.IO;
using UnityEngine;

namespace Crosstales.FB
{
	/// <summary>
	/// The native file dialogs.
	/// </summary>
	public static class FileBrowser
	{
		/// <summary>
		/// Where the user chose to save: here always Application.persistentDataPath/defaultName,
		/// with ".extension" added when the name lacks it, as a save dialog would.
		/// </summary>
		public static string SaveFile(string defaultName, string extension)
		{
			string fileName = defaultName.EndsWith("." + extension) ? defaultName : defaultName + "." + extension;
			string path = Path.Combine(Application.persistentDataPath, fileName);
			Debug.Log("Save file: " + path);
			return path;
		}
	}

	/// <summary>
	/// A named set of file extensions a dialog lists (used only by the IFileBrowser interface).
	/// </summary>
	public struct ExtensionFilter
	{
	}
}
