// Stand-in for the Unity 4.6 engine: Time, Screen, Application, Input, Debug, coroutine yields and
// small attribute/enum types. Input and screen size come from the host (no device here).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;

[assembly: InternalsVisibleTo("Plugins")]

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60;
		public static float fixedDeltaTime { get; internal set; } = 1f / 60;
		/// <summary>
		/// Fixed at one sixtieth of a second whatever time passes, where Unity measures each
		/// frame's real length.
		/// </summary>
		public static float unscaledDeltaTime => 1f / 60;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad => time - levelStart;
		internal static float levelStart;
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public static class Application
	{
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.PersistentDataPath); return Host.PersistentDataPath; } }
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static void LoadLevel(int index) => Host.pendingLevel = index;
		public static void Quit() => Host.QuitRequested = true;
		// The device's browser is not rebuilt: the request is logged.
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		// The renderer is not rebuilt: a blank (black) PNG of the screen's size is written.
		public static void CaptureScreenshot(string filename) =>
			WriteBlankPng(Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename), Screen.width, Screen.height);

		// A black PNG of w by h; the Facebook stand-in writes its placeholder pictures with it too.
		internal static void WriteBlankPng(string file, int w, int h)
		{
			var ms = new MemoryStream();
			using (var z = new ZLibStream(ms, CompressionLevel.Optimal)) z.Write(new byte[(w * 3 + 1) * h]);
			var head = new byte[13];
			Be(head, 0, w); Be(head, 4, h); head[8] = 8; head[9] = 2;
			using var f = File.Create(file);
			f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(f, "IHDR", head);
			Chunk(f, "IDAT", ms.ToArray());
			Chunk(f, "IEND", new byte[0]);
		}
		static void Be(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			Be(b, 0, data.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
			data.CopyTo(b, 8);
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			Be(b, data.Length + 8, (int)~c);
			s.Write(b);
		}
	}

	public enum KeyCode { Escape = 27 }
	public struct Touch
	{
		public Vector2 position;
	}

	// What the host set; down and up flags last one frame.
	public static class Input
	{
		internal static bool held, down, up;
		internal static Vector3 mouse;
		internal static float dy;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static List<Action> queued = new List<Action>();

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Only button 0 is ever reported here; any other button gives false, where Unity also
		/// reads the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static Touch[] touches => held || up ? new[] { new Touch { position = mouse } } : new Touch[0];
		public static float GetAxis(string axisName) =>
			axisName == "Mouse Y" ? dy : throw new ArgumentException("Input Axis " + axisName + " is not setup.");

		internal static void BeginFrame()
		{
			foreach (Action a in queued) a();
			queued.Clear();
		}
		internal static void EndFrame()
		{
			down = up = false;
			dy = 0;
			keysDown.Clear();
			keysUp.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			held = false;
			mouse = acceleration = Vector3.zero;
			queued.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Log(message == null ? "Null" : message.ToString());
		/// <summary>
		/// Goes to the same host log as Log, with no mark that it is an error, unlike Unity's error
		/// entry.
		/// </summary>
		public static void LogError(object message) => Log(message);
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
