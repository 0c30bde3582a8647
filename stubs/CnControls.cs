// Touch controls stand-in: an axis gives the value that the touchpad (the start program) last set for it.
using System.Collections.Generic;

namespace CnControls
{
	public static class CnInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name) => axes.GetValueOrDefault (name);
		public static void SetAxis (string name, float value) => axes [name] = value;
	}
}
