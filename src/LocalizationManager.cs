/*
 * Loads a CSV string table from streaming assets into an id-to-text dictionary when the object
 * wakes. The static GetLocalizedString falls back to the id itself. The coroutine splits the file
 * into lines and takes the text before the first comma as the id and the rest as the value. It
 * unquotes and unescapes the value, joins multi-line values wrapped in @, and rewrites gradient
 * and colour tags into ^ codes. On Android and iOS the read is asynchronous, so lookups made
 * before it finishes return the id.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
    public class LocalizationManager : wqGlobalSingletonBehaviour<LocalizationManager>
    {
        /// <summary>
        /// LoadLocalization resets this to the same path, so a value set in the Inspector is
        /// replaced.
        /// </summary>
        public string localizationFilesPath = "Localization/string_table.csv";

        private Dictionary<string, string> localization = new Dictionary<string, string>();
        public static string GetLocalizedString(string id)
        {
            var instance = LocalizationManager.Instance;
            if (instance.localization.ContainsKey(id))
            {
                return instance.localization[id];
            }
            else
            {
                return id;
            }
        }

        public override void DoAwake()
        {
            LoadLocalization();
        }

        public void LoadLocalization()
        {

            localizationFilesPath = "Localization/string_table.csv";
            StartCoroutine(LoadingLocalization());
        }

        private IEnumerator LoadingLocalization()
        {
            // Clearing first lets a repeated LoadLocalization rebuild the table instead of keeping
            // old entries.
            localization.Clear();
            string idString = "";
            string valueString = "";
            int index = 0;

            string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, localizationFilesPath);
            string textFromFileToParse;

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (filePath.Contains("://") == false)
                {
                    filePath = "file://" + filePath;
                }
                WWW www = new WWW(filePath);
                yield return www;
                textFromFileToParse = www.text;
            }
            else
            {
                textFromFileToParse = File.ReadAllText(filePath);
            }

            // Each pass cuts one line off the front of the remaining text. The final line may have
            // no trailing newline.
            while (textFromFileToParse.Length > 0)
            {
                index = textFromFileToParse.IndexOf("\n");
                if (index != -1)
                {
                    valueString = textFromFileToParse.Substring(0, index);
                    textFromFileToParse = textFromFileToParse.Remove(0, index + 1);
                }
                else
                {
                    valueString = textFromFileToParse;
                    textFromFileToParse = textFromFileToParse.Remove(0);
                }

                index = valueString.IndexOf(",");
                // Lines without a comma, or starting with one, are skipped, which drops blank rows
                // and rows with an empty id.
                if (index != -1 && index != 0)
                {
                    idString = valueString.Substring(0, index);
                    // @ is stripped from ids, so @title and title name the same entry.
                    idString = idString.Replace("@", string.Empty);
                    valueString = valueString.Remove(0, index + 1);
                    // Removes the first carriage return, which CRLF line endings leave behind.
                    index = valueString.IndexOf("\r");
                    if (index != -1)
                    {
                        valueString = valueString.Remove(index, 1);
                    }

                    // A quoted value loses everything up to its first quote and its last
                    // character; for example, "Hello, world" becomes Hello, world. Commas inside
                    // it survive because only the first comma splits the line.
                    index = valueString.IndexOf("\"");
                    if (index != -1)
                    {
                        valueString = valueString.Remove(0, index + 1);
                        valueString = valueString.Remove(valueString.Length - 1);
                    }

                    //to display double quotes
                    valueString = valueString.Replace("\"\"", "\"");
                    // <br> in a cell becomes a real newline in the stored text.
                    valueString = valueString.Replace("<br>", "\n");

                    //@@@
                    if (valueString.StartsWith("@"))
                    {
                        // A value starting with @ but not ending with it continues on later lines.
                        // Text up to the next @ in the remaining file is appended after a newline
                        // and consumed, then every @ is removed.
                        if (valueString.EndsWith("@") == true)
                        {
                            valueString = valueString.Replace("@", string.Empty);
                        }
                        else
                        {
                            index = textFromFileToParse.IndexOf("@");
                            if (index != -1)
                            {
                                valueString = valueString + "\n" + textFromFileToParse.Substring(0, index);
                                textFromFileToParse = textFromFileToParse.Remove(0, index + 1);
                            }
                            valueString = valueString.Replace("@", string.Empty);
                        }
                    }
                    //@@@

                    //gradient tag
                    int lineCount = 0;
                    string tmpString = valueString;
                    // Gradient lines are numbered from the line count, or from 4 when there are
                    // more than two lines, rising by one per line. A two-line value becomes
                    // ^2first\n^3second, and a single line becomes ^1text.
                    index = valueString.IndexOf("<gradient>");
                    if (index != -1)
                    {
                        lineCount = 1;
                        // 10 is the length of <gradient>, so only this first occurrence of the tag
                        // is cut out.
                        valueString = valueString.Remove(index, 10);
                        tmpString = valueString;

                        while ((index = tmpString.IndexOf("\n")) != -1)
                        {
                            lineCount++;
                            tmpString = tmpString.Remove(0, index + 1);
                        }

                        int k = lineCount;

                        if (lineCount > 2)
                        {
                            k = 4;
                        }

                        tmpString = valueString;
                        valueString = "";
                        while ((index = tmpString.IndexOf("\n")) != -1)
                        {
                            valueString = valueString + "^" + k.ToString();
                            valueString += tmpString.Substring(0, index + 1);
                            tmpString = tmpString.Remove(0, index + 1);
                            k++;
                        }
                        valueString = valueString + "^" + k.ToString() + tmpString;
                    }

                    // <color0> to <color8> become ^0 to ^8, the same code form the gradient
                    // numbering uses.
                    valueString = valueString.Replace("<color0>", "^0");
                    valueString = valueString.Replace("<color1>", "^1");
                    valueString = valueString.Replace("<color2>", "^2");
                    valueString = valueString.Replace("<color3>", "^3");
                    valueString = valueString.Replace("<color4>", "^4");
                    valueString = valueString.Replace("<color5>", "^5");
                    valueString = valueString.Replace("<color6>", "^6");
                    valueString = valueString.Replace("<color7>", "^7");
                    valueString = valueString.Replace("<color8>", "^8");
                    //gradient tag

                    if (!localization.ContainsKey(idString))
                    {
                        localization.Add(idString, valueString);
                    }
                }
            }
        }
    }
}
