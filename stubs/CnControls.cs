// Stand-in for the CnControls joystick asset: its axes are Input's, set by the example's axis command.
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) => Input.GetAxis(axisName);
	}
}
