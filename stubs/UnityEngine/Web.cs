// Stand-in for the Unity 4.6 engine: downloads (WWW), the Android bridge and the engine's
// exception. The device is not rebuilt: an AndroidJavaObject only logs what it is asked.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	// file:// URLs are read at once; http(s) goes through the framework's client and is done when
	// the answer has come (a coroutine yielding it waits until then).
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		byte[] data;
		string failure;
		Task<byte[]> download;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				try { data = File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { failure = "Couldn't open file " + url + ": " + e.Message; }
			}
			else download = client.GetByteArrayAsync(url);
		}

		public bool isDone => download == null || download.IsCompleted;

		void Finish()
		{
			if (download == null || !download.IsCompleted) return;
			if (download.IsCompletedSuccessfully) data = download.Result;
			else failure = download.Exception?.GetBaseException().Message ?? "cancelled";
			download = null;
		}

		public string error { get { Finish(); return failure; } }
		public byte[] bytes { get { Finish(); return data ?? new byte[0]; } }
		public string text => Encoding.UTF8.GetString(bytes);

		// A new texture each time it is read, as in Unity: a PNG's size, else 8x8; null when no bytes came.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				if (b.Length == 0) return null;
				bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
			}
		}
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
