using UnityEngine;
using System;

namespace Crosstales.FB.Wrapper
{
   //Interface for all file browsers.
   public interface IFileBrowser
   {
      /// <summary>True if multiple files selection is supported, otherwise false (RO).</summary>
      bool canOpenMultipleFiles { get; }

      /// <summary>True if multiple folders selection is supported, otherwise false (RO).</summary>
      bool canOpenMultipleFolders { get; }
      /// <summary>
      /// Open a single file. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="extensions">Filter files by extension.</param>
      /// <returns>Selected file path. Returns empty string if no file was selected.</returns>
      string OpenSingleFile(string title, string directory, ExtensionFilter[] extensions);

      /// <summary>
      /// Open multiple files. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="extensions">Filter files by extension.</param>
      /// <param name="multiselect">Allow multiple file selections.</param>
      /// <returns>Selected file paths.</returns>
      string[] OpenFiles(string title, string directory, ExtensionFilter[] extensions, bool multiselect);

      /// <summary>
      /// Open a single folder. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <returns>Selected folder path. Returns empty string if no folder was selected.</returns>
      string OpenSingleFolder(string title, string directory);

      /// <summary>
      /// Open multiple folders. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="multiselect">Allow multiple folder selections.</param>
      /// <returns>Selected folder paths.</returns>
      string[] OpenFolders(string title, string directory, bool multiselect);

      /// <summary>
      /// Save a single file. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="defaultName">Default name.</param>
      /// <param name="extensions">Save only files with this extension.</param>
      /// <returns>Writeable file path. Returns empty string if no file was selected.</returns>
      string SaveFile(string title, string directory, string defaultName, ExtensionFilter[] extensions);

      /// <summary>
      /// Asynch multiple files opening. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="extensions">Filter files by extension.</param>
      /// <param name="multiselect">Allow multiple file selections.</param>
      /// <param name="cb">Return the asynch result (as string[]).</param>
      void OpenFilesAsync(string title, string directory, ExtensionFilter[] extensions, bool multiselect, Action<string[]> cb);

      /// <summary>
      /// Asynch multiple folders opening. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="multiselect">Allow multiple folder selections.</param>
      /// <param name="cb">Return the asynch result (as string[]).</param>
      void OpenFoldersAsync(string title, string directory, bool multiselect, Action<string[]> cb);

      /// <summary>
      /// Asynch single file saving. 
      /// </summary>
      /// <param name="title">Dialog title.</param>
      /// <param name="directory">Root directory.</param>
      /// <param name="defaultName">Default name.</param>
      /// <param name="extensions">Save only files with this extension.</param>
      /// <param name="cb">Return the asynch result (as string or null).</param>
      void SaveFileAsync(string title, string directory, string defaultName, ExtensionFilter[] extensions, Action<string> cb);
   }
}
