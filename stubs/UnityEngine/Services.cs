// Stand-in for the Unity engine's services: Time, Input, Screen, Application (levels, data path,
// URLs, screenshots), SystemInfo, Debug, Resources and ScriptableObject.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// fixedDeltaTime returns the frame step here and cannot be set, unlike Unity, where it is
		/// a separate, settable physics step.
		/// </summary>
		public static float deltaTime { get { return EngineLoop.DeltaTime; } }
		public static float fixedDeltaTime { get { return EngineLoop.DeltaTime; } }
		public static float time { get { return (float)EngineLoop.time; } }
		/// <summary>
		/// realtimeSinceStartup equals the loop's game time in this stub; in Unity it is unscaled
		/// real time since the player started.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)EngineLoop.time; } }
	}

	public enum KeyCode { None, Escape, Home, Menu }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Set by the start program: the mouse (one finger) and its button.</summary>
	public static class Input
	{
		private static bool _pressed, _down, _up;

		public static Vector3 mousePosition;

		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { return new Touch { position = mousePosition }; }

		/// <summary>
		/// GetKey is always false in this stub, so Escape, Home and Menu never read as pressed,
		/// unlike Unity, which reports the keyboard.
		/// </summary>
		public static bool GetKey(KeyCode key) { return false; }

		public static bool GetMouseButton(int button) { return button == 0 && _pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }

		/// <summary>Presses or releases the button for the next frame.</summary>
		public static void SetMouseButton(bool pressed)
		{
			if (pressed == _pressed) return;
			_pressed = pressed;
			_down = pressed;
			_up = !pressed;
		}

		internal static void EndFrame() { _down = _up = false; }

		internal static void Reset()
		{
			_pressed = _down = _up = false;
			mousePosition = Vector3.zero;
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 960 by 640 here; in Unity both sizes follow the real window or
		/// display.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum SystemLanguage { English, Japanese }

	public class AsyncOperation
	{
		internal string level;
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		/// <summary>The folder named by PERSISTENT_DATA_PATH, else one under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin");
				return path;
			}
		}

		public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }

		/// <summary>Progress climbs to 0.9 and stays there until allowSceneActivation; then the level loads.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var operation = new AsyncOperation { level = name };
			EngineLoop.loading.Add(operation);
			return operation;
		}

		/// <summary>
		/// OpenURL only writes the address to the console in this stub, where Unity would open it;
		/// the tests read these lines back.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>Writes a blank PNG of the screen's size into persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), BlankPng(Screen.width, Screen.height));
		}

		/// <summary>
		/// Quit only writes to the console here; in Unity it ends the player.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }

		private static byte[] BlankPng(int width, int height)
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream stream, string type, byte[] data)
		{
			var buffer = new byte[12 + data.Length];
			WriteInt(buffer, 0, data.Length);
			for (int i = 0; i < 4; i++) buffer[4 + i] = (byte)type[i];
			Array.Copy(data, 0, buffer, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= buffer[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			WriteInt(buffer, 8 + data.Length, (int)~crc);
			stream.Write(buffer, 0, buffer.Length);
		}

		private static void WriteInt(byte[] buffer, int offset, int value)
		{
			for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
		}
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// DrawRay draws nothing in this stub.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color)) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	/// <summary>Serves the assets the start program registers under a path.</summary>
	public static class Resources
	{
		private static readonly List<KeyValuePair<string, Object>> _assets = new List<KeyValuePair<string, Object>>();

		/// <summary>Registers an asset; a GameObject becomes a prefab, kept out of the scene.</summary>
		public static void Register(string path, Object asset)
		{
			if (string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
			if (asset is GameObject go) MakeAsset(go);
			_assets.Add(new KeyValuePair<string, Object>(path, asset));
		}

		private static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			EngineLoop.sceneObjects.Remove(go);
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
		}

		public static Object Load(string path)
		{
			foreach (var pair in _assets)
				if (pair.Key == path) return pair.Value;
			return null;
		}

		public static Object[] LoadAll(string path)
		{
			var list = new List<Object>();
			foreach (var pair in _assets)
				if (pair.Key == path || pair.Key.StartsWith(path + "/", StringComparison.Ordinal)) list.Add(pair.Value);
			return list.ToArray();
		}

		internal static void Clear() { _assets.Clear(); }
	}
}
