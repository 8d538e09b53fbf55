// Stand-in for the Unity engine's UnityEngine types, which are not rebuilt here: only the members
// that the plug-in uses.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A 3D vector, in metres for positions and N/C for fields
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// "(x, y, z)" with each component in the given numeric format, invariant culture
        /// </summary>
        public string ToString(string format)
        {
            var c = CultureInfo.InvariantCulture;
            return $"({x.ToString(format, c)}, {y.ToString(format, c)}, {z.ToString(format, c)})";
        }
    }

    /// <summary>
    /// A log colour; the stand-in logger writes plain text, so it carries no value
    /// </summary>
    public struct Color
    {
        public static Color cyan => new Color();
    }
}
