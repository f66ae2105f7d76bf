// Stand-in for CN Controls' input manager: the value the host has set for an axis, else 0.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        /// <summary>The host's part: a joystick or drag sets the axis.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }
}
