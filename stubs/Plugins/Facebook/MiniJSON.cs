// Stand-in for the Facebook SDK 6 plugin's MiniJSON: hands the parsing on to System.Text.Json and
// answers in MiniJSON's shapes (Dictionary<string, object>, List<object>, string, long, double,
// bool, null). Facebook's service is not rebuilt.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON {
	public static class Json {
		// Returns null when the text is not JSON.
		public static object Deserialize (string json) {
			if (json == null) return null;
			try {
				using (JsonDocument doc = JsonDocument.Parse (json))
					return Convert (doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Convert (JsonElement e) {
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> d = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ()) d[p.Name] = Convert (p.Value);
				return d;
			case JsonValueKind.Array:
				List<object> l = new List<object> ();
				foreach (JsonElement i in e.EnumerateArray ()) l.Add (Convert (i));
				return l;
			case JsonValueKind.String: return e.GetString ();
			case JsonValueKind.Number:
				long n;
				if (e.TryGetInt64 (out n)) return n;
				return e.GetDouble ();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
