using System;
using System.IO;
using UnityEngine;

// The start: plays the host for the game's scripts. Reads actions from standard input, one a line,
// and prints after each what a player would see. Saves go to a fresh temporary folder.
public static class Program {
	public static void Main () {
		Host.Reset ();
		string saves = Path.Combine (Path.GetTempPath (), "penguins-example");
		if (Directory.Exists (saves)) Directory.Delete (saves, true);
		Host.PersistentDataPath = saves;
		TextWriter output = Console.Out;
		Console.SetOut (TextWriter.Null);
		Play.Start (0);
		output.WriteLine (Play.Show ());
		string line;
		while (!Host.QuitRequested && (line = Console.In.ReadLine ()) != null) {
			if (line.Trim () == "" || line.TrimStart ().StartsWith ("#")) continue;
			output.WriteLine ("> " + line.Trim ());
			Play.Do (line);
			output.WriteLine (Play.Show ());
		}
		if (Host.QuitRequested) output.WriteLine ("(the game quit)");
	}
}
