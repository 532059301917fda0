// Stand-in for the Unity 4.6 engine: the host-facing part for the GUI, Random and the other
// static state of the leaf types (see Host in Engine.cs).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Host
	{
		public static List<GuiEntry> Gui { get; } = new List<GuiEntry>();

		static partial void ResetParts()
		{
			Gui.Clear();
			GUI.Reset();
			SocialPlatforms.Social.Active = null;
			Random.Seed(0);
			Shader.Reset();
		}
	}
}
