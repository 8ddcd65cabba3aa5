using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Класс для управления звукозаписями.
    /// </summary>
    public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
    {
        #region Fields set in editor
        /// <summary>
        /// Звуковые файлы.
        /// </summary>
        [SerializeField]
        private List<AudioClipEntity> soundAudioClipEntities = null;

        /// <summary>
        /// Музыкальные файлы.
        /// </summary>
        [SerializeField]
        private List<AudioClipEntity> musicAudioClipEntities = null;

        /// <summary>
        /// Идентификаторы треков игрового плейлиста.
        /// </summary>
        [SerializeField]
        private List<AudioClipId> gameMusicIds = null;
        #endregion

        #region Private and protected variables
        /// <summary>
        /// Свободные аудиоисточники для воиспроизведения звука.
        /// </summary>
        private List<AudioSource> freeSoundSources = new List<AudioSource>();

        /// <summary>
        /// Кэшированные звуковые и музыкальные файлы.
        /// </summary>
        private Dictionary<AudioClipId, AudioClipEntity> cachedAudioClipEntities = null;

        /// <summary>
        /// Аудиоисточник для воспроизведения музыки.
        /// </summary>
        private AudioSource musicSource = null;

        /// <summary>
        /// Музыкальный файл который в данный момент проигрывается.
        /// </summary>
        private AudioClipEntity currentPlayingMusicClip = null;

        /// <summary>
        /// Минимальное и максимальное количество треков в игровом плейлисте.
        /// </summary>
        private const int MIN_MUSIC_CLIPS_IN_ROW = 1, MAX_MUSIC_CLIPS_IN_ROW = 1;

        /// <summary>
        /// Пауза в секундах между треками.
        /// </summary>
        private const int SILENCE_TIME_SECONDS = 0;

        /// <summary>
        /// Время звучания в секундах для затухания и появления.
        /// </summary>
        private const float FADE_TIME_SECONDS = 1;

        /// <summary>
        /// Проигрывается или нет в данный момент игровой трек.
        /// </summary>
        private bool gameMusicPlayingNow = false;

        /// <summary>
        /// Корутина для проигрывания или ожидания музыкального трека.
        /// </summary>
        private Coroutine musicCoroutine = null;
        #endregion

        #region Callbacks and overrides
        /// <summary>
        /// Recomputes the music source volume from the player setting (0 to 100) and the clip's own
        /// volume, e.g. setting 50 and clip volume 0.8 give 0.4; does nothing before any music clip
        /// has started.
        /// </summary>
        public void UpdateMusic()
        {
            // Without a current clip there is no clip volume to scale by, so the source is left as
            // it is.
            if (currentPlayingMusicClip != null)
                musicSource.volume = Player.Instance.MusicVolume / 100f * currentPlayingMusicClip.Volume;
        }

        /// <summary>
        /// Автоматическая загрузка ресурсов для воспроизведения музыки.
        /// </summary>
        public override void DoAwake()
        {
            base.DoAwake();
            // Subscribed here so that a volume change made while a track plays takes effect at
            // once rather than at the next track.
            Player.I.event_music_volume_changed += UpdateMusic;
            // Добавление компонента AudioListener для объекта AudioManager для прослушивания аудиовоспроизведений сцены.
            gameObject.AddComponent<AudioListener>();

            // Создание аудиоисточников для воспроизведения фоновой музыки.
            musicSource = CreateNewAudioSource();

            // Кэширование файлов звука и музыки.
            cachedAudioClipEntities = new Dictionary<AudioClipId, AudioClipEntity>();
            // Either list may be left empty in the editor; a null list just contributes no
            // entries.
            if (soundAudioClipEntities != null)
            {
                foreach (AudioClipEntity audioClip in soundAudioClipEntities)
                {
                    // Dictionary.Add throws on a repeated id, so every sound and music entry must
                    // have a distinct id across both lists.
                    cachedAudioClipEntities.Add(audioClip.Id, audioClip);
                }
            }
            if (musicAudioClipEntities != null)
            {
                foreach (AudioClipEntity musicClip in musicAudioClipEntities)
                {
                    cachedAudioClipEntities.Add(musicClip.Id, musicClip);
                }
            }
            // Two placeholder entries are seeded so that history always holds at least two items,
            // which lets Update read the last entry and PlayingMusic read the second-to-last entry
            // without going out of range.
            historylevels.Add("first");
            historylevels.Add("two");
        }
        #endregion
        [SerializeField] string lastlevel = "";

        public List<string> historylevels = new List<string>();
        private void Update()
        {
            // Appends a scene name only when it differs from the latest entry, so the list records
            // scene changes rather than frames; the second-to-last entry is the scene the player
            // came from.
            if (UnityEngine.Application.loadedLevelName != historylevels[historylevels.Count - 1])
            {
                historylevels.Add(Application.loadedLevelName);
            }
        }
        #region Supporting methods
        /// <summary>
        /// Создание нового аудиоисточника для проигрывания звука или фоновой музыки.
        /// </summary>
        private AudioSource CreateNewAudioSource()
        {
            AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();
            newAudioSource.loop = false;
            return newAudioSource;
        }
        #endregion
        #region Interfaces
        #region Sound
        /// <summary>
        /// Метод для проигрывания звука по полученному идентификатору.
        /// </summary>
        public void PlaySound(AudioClipId soundId, float delay = 0)
        {
            // Any non-zero delay, including a negative one, is routed through the coroutine, which
            // calls back here with delay 0.
            if (!delay.Equals(0))
            {
                StartCoroutine(PlaySoundDelayed(soundId, delay));
                return;
            }

            // An unknown id plays nothing, and takes no source out of the free pool.
            if (!cachedAudioClipEntities.ContainsKey(soundId))
                return;

            // Отбор аудиоисточника для проигрывания звука.
            if (freeSoundSources.Count == 0)
                freeSoundSources.Add(CreateNewAudioSource());
            AudioSource source = freeSoundSources[0];
            freeSoundSources.Remove(source);

            // Включение звука.
            source.clip = cachedAudioClipEntities[soundId].TargetAudioClip;
            // The player's sound setting runs 0 to 100; e.g. clip volume 0.5 at setting 80 gives
            // 0.4.
            source.volume = cachedAudioClipEntities[soundId].Volume * (Player.Instance.SoundVolume / 100f);
            source.Play();
            // Освободение аудиоисточника по истечении длительности проигрывания.
            StartCoroutine(MakeSoundAudioSourceFree(source, cachedAudioClipEntities[soundId].TargetAudioClip.length));
        }
        #endregion
        #region Music
        /// <summary>
        /// Метод для проигрывания музыки по полученному идентификатору.
        /// </summary>
        public void PlayMusic(AudioClipId musicId)
        {
            // Остановка предыдущей корутины для проигрывания музыки.
            if (musicCoroutine != null)
            {
                // Only one music coroutine runs at a time; the previous one is stopped before a
                // new one is stored.
                StopCoroutine(musicCoroutine);
            }

            // Запуск метода, включающего через корутину выбранную музыку.
            musicCoroutine = StartCoroutine(PlayingMusic(musicId));
        }

        /// <summary>
        /// Метод для приостановки проигрывания музыкального трека.
        /// </summary>
        public void PauseMusic()
        {
            if (musicSource.isPlaying)
            {
                musicSource.Pause();
            }
        }

        /// <summary>
        /// Метод для возобновления проигрывания музыкального трека в аудиоисточнике.
        /// </summary>
        public void ResumeMusic()
        {
            if (musicSource.clip != null)
            {
                if (!musicSource.isPlaying)
                {
                    musicSource.Play();
                }
            }
        }
        #endregion
        #region Game music
        /// <summary>
        /// Метод для запуска воспроизведения музыки во время игры по уровням.
        /// </summary>
        public void PlayGameMusic()
        {
            // Started by name so that PlayingMusic can stop it by the same name with
            // StopCoroutine(string).
            StartCoroutine("PlayingGameMusic");
        }
        #endregion
        #endregion

        /// <summary>
        /// Метод для проигрывания музыки по полученному идентификатору с использованием уровней.
        /// </summary>
        private IEnumerator PlayingMusic(AudioClipId musicId)
        {
            // With no clip for the id and none played before, there is no clip to fade or wait on.
            if (currentPlayingMusicClip == null && !cachedAudioClipEntities.ContainsKey(musicId))
                yield break;
            // Each branch reads the second-to-last history entry, which is the previous scene;
            // this relies on history holding at least two entries.
            if ((Application.loadedLevelName == "MetaMap" && historylevels[historylevels.Count - 2] != "MainMenu") && 
                (Application.loadedLevelName == "MetaMap" && historylevels[historylevels.Count - 2] != "Comics01" && historylevels[historylevels.Count - 2] != "Comics02" && historylevels[historylevels.Count - 2] != "Comics03"
                && historylevels[historylevels.Count - 2] != "Comics04" && historylevels[historylevels.Count - 2] != "Comics05" && historylevels[historylevels.Count - 2] != "Comics06" && historylevels[historylevels.Count - 2] != "Comics07") &&
                (Application.loadedLevelName == "Collection" && historylevels[historylevels.Count - 2] == "MetaMap"))
            {
                if (gameMusicPlayingNow)
                {
                    StopCoroutine("PlayingGameMusic");
                    gameMusicPlayingNow = false;
                }

                // Fades the running track down to silence before switching; skipped on the first
                // track, when nothing is playing yet.
                if (currentPlayingMusicClip != null)
                    yield return StartCoroutine(MusicFadeOut());
                while (true)
                {
                    // Включение музыкального трека.
                    if (cachedAudioClipEntities.ContainsKey(musicId))
                    {
                        currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                        musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                        // The new track starts silent and MusicFadeIn then raises it to the
                        // target volume.
                        musicSource.volume = 0f;
                        musicSource.Play();
                    }

                    yield return StartCoroutine(MusicFadeIn());

                    // Проигрывание песни.
                    yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                    // Waits the clip length minus both fades, so fade-up, play and fade-down
                    // together span about one clip length, e.g. a 60 s clip waits 58 s.
                    yield return StartCoroutine(MusicFadeOut());
                }
            }
            // Branches are checked one after another, so the branch that applies is the first
            // whose condition holds; each one loops forever.
            if (Application.loadedLevelName == "Game_temp")
            {
                if (historylevels[historylevels.Count - 2] != "MainMenu" || historylevels[historylevels.Count - 2] != "MetaMap")
                {
                    if (gameMusicPlayingNow)
                    {
                        StopCoroutine("PlayingGameMusic");
                        gameMusicPlayingNow = false;
                    }

                    if (currentPlayingMusicClip != null)
                        yield return StartCoroutine(MusicFadeOut());
                    while (true)
                    {
                        // Включение музыкального трека.
                        if (cachedAudioClipEntities.ContainsKey(musicId))
                        {
                            currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                            musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                            musicSource.volume = 0f;
                            musicSource.Play();
                        }

                        yield return StartCoroutine(MusicFadeIn());

                        // Проигрывание песни.
                        yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                        yield return StartCoroutine(MusicFadeOut());
                    }
                }
            }
            // Entering the main menu from any scene other than the map restarts the requested
            // track.
            if (Application.loadedLevelName == "MainMenu" && historylevels[historylevels.Count - 2] != "MetaMap")
            {
                if (gameMusicPlayingNow)
                {
                    StopCoroutine("PlayingGameMusic");
                    gameMusicPlayingNow = false;
                }

                if (currentPlayingMusicClip != null)
                    yield return StartCoroutine(MusicFadeOut());
                while (true)
                {
                    // Включение музыкального трека.
                    if (cachedAudioClipEntities.ContainsKey(musicId))
                    {
                        currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                        musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                        musicSource.volume = 0f;
                        musicSource.Play();
                    }

                    yield return StartCoroutine(MusicFadeIn());

                    // Проигрывание песни.
                    yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                    yield return StartCoroutine(MusicFadeOut());
                }
            }
            // Covers leaving the game scene for the map or the main menu.
            if((Application.loadedLevelName == "MetaMap" && historylevels[historylevels.Count - 2] == "Game_temp")|| (Application.loadedLevelName == "MainMenu" && historylevels[historylevels.Count - 2] == "Game_temp"))
            {
                if (gameMusicPlayingNow)
                {
                    StopCoroutine("PlayingGameMusic");
                    gameMusicPlayingNow = false;
                }

                if (currentPlayingMusicClip != null)
                    yield return StartCoroutine(MusicFadeOut());
                while (true)
                {
                    // Включение музыкального трека.
                    if (cachedAudioClipEntities.ContainsKey(musicId))
                    {
                        currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                        musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                        musicSource.volume = 0f;
                        musicSource.Play();
                    }

                    yield return StartCoroutine(MusicFadeIn());

                    // Проигрывание песни.
                    yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                    yield return StartCoroutine(MusicFadeOut());
                }
            }
        }
        #region Game music coroutines
        /// <summary>
        /// Метод для проигрывания плейлиста игровой музыки.
        /// </summary>
        private IEnumerator PlayingGameMusic()
        {
            // Если в данный момент свою очередь не проигрывает уже запущенный метод.
            if (!gameMusicPlayingNow)
            {
                // Остановка текущей песни.
                if (musicCoroutine != null)
                {
                    // Stops the single-track coroutine before taking over the music source, so two
                    // loops never drive it together.
                    StopCoroutine(musicCoroutine);
                    yield return StartCoroutine(MusicFadeOut());
                    musicCoroutine = null;
                }

                // Set before the loop so that a second PlayGameMusic call while this one runs
                // falls through without starting a second playlist.
                gameMusicPlayingNow = true;

                while (true) // Зацикливание процесса.
                {
                    // Копирование списка.
                    List<AudioClipId> gameMusicSonglist = new List<AudioClipId>();
                    // With no playlist configured the coroutine ends rather than looping forever.
                    if (gameMusicIds == null)
                        break;
                    foreach (AudioClipId musicId in gameMusicIds)
                    {
                        gameMusicSonglist.Add(musicId);
                    }
                    // Случайные песни для проигрывания в рамках плейлиста.
                    int gameMusicPlaylistSongs = UnityEngine.Random.Range(MIN_MUSIC_CLIPS_IN_ROW, MAX_MUSIC_CLIPS_IN_ROW + 1);
                    // Random ids are removed until the chosen count remains; with both limits at 1
                    // exactly one random track plays per round, and a list of one or zero entries
                    // is kept as it is.
                    while (gameMusicSonglist.Count > gameMusicPlaylistSongs)
                        gameMusicSonglist.RemoveAt(UnityEngine.Random.Range(0, gameMusicSonglist.Count));

                    // Проигрывание всего плейлиста.
                    foreach (AudioClipId musicId in gameMusicSonglist)
                    {
                        // Indexes the cache directly, so every playlist id must also appear in the
                        // sound or music lists or this throws.
                        currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                        musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                        musicSource.volume = 0f;
                        musicSource.Play();

                        yield return StartCoroutine(MusicFadeIn());

                        // Проигрывание песни.
                        yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                        yield return StartCoroutine(MusicFadeOut());
                    }

                    // With the silence constant at 0 this waits roughly one frame between rounds.
                    yield return new WaitForSeconds(SILENCE_TIME_SECONDS);
                }
            }
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Музыка плавно пропадает.
        /// </summary>
        private IEnumerator MusicFadeOut()
        {
            // Lowers the volume from the target to 0 over FADE_TIME_SECONDS; the target is re-read
            // each frame so a volume change during the fade is followed.
            float elapsedTime = 0f;
            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float desiredVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float volumeChange = (elapsedTime / FADE_TIME_SECONDS) * desiredVolume;
                // MoveTowards from the target by the elapsed fraction of it; e.g. target 0.6 at
                // half the fade gives 0.3.
                musicSource.volume = Mathf.MoveTowards(desiredVolume, 0, volumeChange);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            // Forces exact silence, since the last frame may stop short of the end.
            musicSource.volume = 0f;
        }

        /// <summary>
        /// Музыка плавно начинается.
        /// </summary>
        private IEnumerator MusicFadeIn()
        {
            float elapsedTime = 0f;
            // The starting volume is kept so the rise is linear from it; e.g. from 0 to a target
            // of 0.6, half-way through gives 0.3.
            float cachedVolume = musicSource.volume;
            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float desiredVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float volumeChange = (elapsedTime / FADE_TIME_SECONDS) * Mathf.Abs(cachedVolume - desiredVolume);
                musicSource.volume = Mathf.MoveTowards(cachedVolume, desiredVolume, volumeChange);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            // Sets the exact target at the end, since frame steps rarely land on it.
            musicSource.volume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
        }


        /// <summary>
        /// Проигрывание звука с задержкой.
        /// </summary>
        private IEnumerator PlaySoundDelayed(AudioClipId soundId, float delay)
        {
            yield return new WaitForSeconds(delay);
            PlaySound(soundId);
        }

        /// <summary>
        /// Освобождение аудиоисточника от проигрывания.
        /// </summary>
        private IEnumerator MakeSoundAudioSourceFree(AudioSource source, float delay)
        {
            // Waits the clip's full length before returning the source to the pool for reuse.
            yield return new WaitForSeconds(delay);
            source.Stop();
            freeSoundSources.Add(source);
        }
        #endregion
        //Проигрывание музыки с паками
        public void PlayPackMusic()
        {
            // Stores the scene at the time of the call.
            lastlevel = UnityEngine.Application.loadedLevelName;//Записываем ласт уровень на котором мы находились, чтобы знать переходим мы по прямому пути или нет

            // Levels 1 to 60 map to five tracks in packs of 13, 13, 12, 11 and 11; level 0 or
            // above 60 starts no new music.
            if (Player.I.CurrentLevel > 0 && Player.I.CurrentLevel <= 13)
            {
                AudioManager.I.PlayMusic(AudioClipId.music_01);
            }

            if (Player.I.CurrentLevel > 13 && Player.I.CurrentLevel <= 26)
            {
                AudioManager.I.PlayMusic(AudioClipId.music_02);
            }

            if (Player.I.CurrentLevel > 26 && Player.I.CurrentLevel <= 38)
            {
                AudioManager.I.PlayMusic(AudioClipId.music_03);
            }

            if (Player.I.CurrentLevel > 38 && Player.I.CurrentLevel <= 49)
            {
                AudioManager.I.PlayMusic(AudioClipId.music_04);
            }

            if (Player.I.CurrentLevel > 49 && Player.I.CurrentLevel <= 60)
            {
                AudioManager.I.PlayMusic(AudioClipId.music_05);
            }

        }
    }
}
