// Stands in for UnityEngine.Application, Debug, SceneManager, AsyncOperation and WWW.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum SystemLanguage { English = 10, French = 14, Russian = 30 }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, while Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Always English here, whatever the machine's language, unlike Unity, which reports the
		/// system's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Assets"; } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		/// <summary>TME_PERSISTENT_DATA if set, else ~/.local/share/TimeManagerEngine; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("TME_PERSISTENT_DATA");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "TimeManagerEngine");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName { get { return EngineLoop.loadedLevelName; } }

		public static void LoadLevel(string name) { EngineLoop.LoadScene(name); }

		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineLoop.LoadSceneAsync(levelName); }

		public static void Quit() { EngineLoop.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("Error: " + exception); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>Reads a file path or file:// URL at once: text and texture.</summary>
	public class WWW
	{
		readonly byte[] data;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			// A missing file gives empty data without any error, unlike Unity's WWW, which reports
			// one in error.
			data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}

		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(data))) return reader.ReadToEnd();
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(data);
				return t;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the scene stand-in Scenes.&lt;sceneName&gt; at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) { EngineLoop.LoadScene(sceneName); }
	}
}
