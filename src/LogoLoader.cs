/*
 * Loads a logo image from the streaming assets folder and sets it as the main texture of the
 * assigned renderer's material. On Android and iOS, Start runs as a coroutine that fetches the
 * file through a WWW request. On other platforms it reads the file's bytes straight from disk and
 * decodes them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

namespace TimeManagerEngine
{
    public class LogoLoader : MonoBehaviour
    {
        public MeshRenderer logoRender;

        // Use this for initialization
        IEnumerator Start()
        {
            string filesPath = Path.Combine(Application.streamingAssetsPath, "Localization/Logo.png");

            if(Application.systemLanguage == SystemLanguage.English)
            {
                filesPath = Path.Combine(Application.streamingAssetsPath, "Localization/Logo.png");
            }
            if(Application.systemLanguage == SystemLanguage.Russian)
            {
                filesPath = Path.Combine(Application.streamingAssetsPath, "Localization/Logo.png");
            }
            if(Application.systemLanguage == SystemLanguage.French)
            {
                filesPath = Path.Combine(Application.streamingAssetsPath, "Localization/Logo.png");
            }

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!filesPath.Contains("://"))
                {
                    filesPath = "file://" + filesPath;
                }

                WWW www = new WWW(filesPath);
                // Yielding the request suspends the coroutine until the download completes, so the
                // texture is ready when it is read.
                yield return www;
                logoRender.material.mainTexture = www.texture;
            }
            else
            {
                // The 4x4 size is only a starting size, because LoadImage resizes the texture to
                // match the decoded image.
                Texture2D image = new Texture2D(4, 4);
                // The stream is closed once read; a missing file throws out of Start.
                FileStream fileStream = new FileStream(filesPath, FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, (int)fileStream.Length);
                fileStream.Close();
                image.LoadImage(bytes);
                logoRender.material.mainTexture = image;
            }
        }
    }
}
