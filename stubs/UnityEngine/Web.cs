// Stand-in for the Unity 4.6 engine: file downloads (WWW), the Android bridge and the engine's
// exception. The device is not rebuilt: an AndroidJavaObject only logs what it is asked.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	// Only file:// URLs are read (the one address the game downloads is the Facebook stand-in's
	// picture), at once. No network is reached.
	public class WWW
	{
		byte[] data;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				try { data = File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception) { }
			}
		}

		// A new texture each time it is read, as in Unity: the PNG's size; null when no bytes came.
		public Texture2D texture => data == null ? null : new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
		static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
	}

	public class AndroidJavaObject
	{
		string className;
		object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
			Debug.Log("AndroidJavaObject " + this);
		}

		public void Call(string methodName, params object[] args) => Debug.Log("AndroidJavaObject " + className + "." + methodName + List(args));
		public void CallStatic(string methodName, params object[] args) => Debug.Log("AndroidJavaObject " + className + "." + methodName + List(args));

		static string List(object[] a) => "(" + string.Join(", ", a.Select(o => o == null ? "null" : Convert.ToString(o, CultureInfo.InvariantCulture))) + ")";
		public override string ToString() => className + List(args);
	}
}
