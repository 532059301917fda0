using UnityEngine;

// The builders of the three scenes, registered with the engine stand-in. Objects a builder made
// with Assets.Make wake up once it is done.
public static class Levels {
	public static void Register () {
		Host.RegisterLevel (0, () => { Level0.Build (); Assets.Wake (); });
		Host.RegisterLevel (1, () => { Level1.Build (); Assets.Wake (); });
		Host.RegisterLevel (2, () => { Level2.Build (); Assets.Wake (); });
	}
}
