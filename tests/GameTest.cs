using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameController.control and the engine are static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a fresh engine and plugins with its own save folder, then plays through the
// example's level builders and actions as the start does.
public abstract class GameTest : IDisposable {
	protected readonly string saves = Path.Combine (Path.GetTempPath (), "penguins-test-" + Guid.NewGuid ().ToString ("N"));

	protected GameTest () {
		Host.Reset ();
		Plugins.Reset ();
		Directory.CreateDirectory (saves);
		Host.PersistentDataPath = saves;
	}

	protected static GameController Control { get { return GameController.control; } }

	protected static T Find<T> () where T : Component { return Play.First<T> (); }

	protected static void Do (params string[] lines) {
		foreach (string line in lines) Play.Do (line);
	}

	public void Dispose () {
		Host.Reset ();
		Directory.Delete (saves, true);
	}
}
