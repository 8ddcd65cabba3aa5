/*
 * Plays, pauses and saves copies of six bundled music tracks. On first show it lists the files in
 * the streaming-assets Audio folder; on every show it pauses game music, which OK resumes after
 * stopping local playback. Play and Pause use the AudioClips array and Download uses the
 * AudioFiles list, both indexed by the same track number 0 to 5.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace TimeManagerEngine
{
    public class CollectorsMusicPanel : wqWindowCustomClip
    {

        public AudioSource AudioPlayer;
        /// <summary>
        /// Every play and pause button needs an entry at its index, so six clips cover all buttons.
        /// </summary>
        public AudioClip[] AudioClips;
        public List<string> AudioFiles = new List<string>();

        protected override void OnStartShow()
        {
            base.OnStartShow();
            // The folder is read only while the list is empty, so later shows reuse the stored
            // names.
            if (AudioFiles.Count == 0)
            {
                string audio_path = GetAudioPath(string.Empty);

                // Throws if the folder does not exist.
                foreach (var file in Directory.GetFiles(audio_path))
                {
                    // Substring strips the folder prefix: with the folder ".../Audio/", the file
                    // ".../Audio/track.ogg" is stored as "track.ogg".
                    if (!file.Contains(".meta") && !file.Contains(".DS_Store")) AudioFiles.Add(file.Substring(audio_path.Length));
                }
                // Directory.GetFiles gives no set order, so the list is put in name order, the
                // order of the track buttons.
                AudioFiles.Sort(System.StringComparer.OrdinalIgnoreCase);
            }
            // Game music stays paused while the panel is open; OK resumes it.
            AudioManager.I.PauseMusic();
        }


        public void OnButtonOk_Clicked()
        {
            if (AudioPlayer.isPlaying) AudioPlayer.Stop();
            AudioManager.I.ResumeMusic();
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);

        }

        private string GetAudioPath(string name)
        {   
            // With an empty name this returns the folder path ending in "/", which the Substring
            // above relies on.
            return Application.streamingAssetsPath+"/Audio/" + name;
        }

        private void Play(int index)
        {
            // Clips are matched by name. A different clip stops playback and is swapped in; the
            // same clip is left in place, so Play resumes a paused track where it stopped.
            if (AudioPlayer.clip == null || AudioPlayer.clip.name != AudioClips[index].name)
            {
                AudioPlayer.Stop();
                AudioPlayer.clip = AudioClips[index];
            }
            if (!AudioPlayer.isPlaying) AudioPlayer.Play();
        }

        private void Pause(int index)
        {
            // Pauses only when the requested track is the one currently playing; other pause
            // buttons do nothing.
            if (AudioPlayer.clip != null && AudioPlayer.clip.name == AudioClips[index].name && AudioPlayer.isPlaying) AudioPlayer.Pause();
        }

        /// <summary>
        /// Button index and file index must line up: the files are listed in name order, so their
        /// names follow the buttons' track order.
        /// </summary>
        private void Download(int index)
        {
            // The track's file name is offered as the default and "ogg" as the extension; a null
            // or empty result copies nothing.
            var path = Crosstales.FB.FileBrowser.SaveFile(AudioFiles[index], "ogg");

            if (!string.IsNullOrEmpty(path))
            {
                // true lets the copy overwrite an existing file at the chosen path.
                File.Copy(GetAudioPath(AudioFiles[index]), path, true);
            }
        }

        public void OnTrack1PlayButton_Clicked()
        {
            Play(0);
        }

        public void OnTrack2PlayButton_Clicked()
        {
            Play(1);
        }

        public void OnTrack3PlayButton_Clicked()
        {
            Play(2);
        } 

        public void OnTrack4PlayButton_Clicked()
        {
            Play(3);
        }

        public void OnTrack5PlayButton_Clicked()
        {
            Play(4);
        }

        public void OnTrack6PlayButton_Clicked()
        {
            Play(5);
        }

        public void OnTrack1PauseButton_Clicked()
        {
            Pause(0);
        }

        public void OnTrack2PauseButton_Clicked()
        {
            Pause(1);
        }

        public void OnTrack3PauseButton_Clicked()
        {
            Pause(2);
        }

        public void OnTrack4PauseButton_Clicked()
        {
            Pause(3);
        }

        public void OnTrack5PauseButton_Clicked()
        {
            Pause(4);
        }

        public void OnTrack6PauseButton_Clicked()
        {
            Pause(5);
        }


        public void OnTrack1DownloadButton_Clicked()
        {
            Download(0);
        }

        public void OnTrack2DownloadButton_Clicked()
        {
            Download(1);
        }

        public void OnTrack3DownloadButton_Clicked()
        {
            Download(2);
        }

        public void OnTrack4DownloadButton_Clicked()
        {
            Download(3);
        }

        public void OnTrack5DownloadButton_Clicked()
        {
            Download(4);
        }

        public void OnTrack6DownloadButton_Clicked()
        {
            Download(5);
        }
    }
}
