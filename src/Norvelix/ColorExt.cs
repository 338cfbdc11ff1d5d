using System.Globalization;
using UnityEngine;

namespace Norvelix.ColorExtensions
{
    /// <summary>
    /// Colours from hex strings such as "3498db".
    /// </summary>
    public static class ColorExt
    {
        /// <summary>
        /// Reads "RRGGBB" or "RRGGBBAA", with or without a leading '#'; without alpha the colour is
        /// opaque. Anything else logs an error and gives opaque white.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            string digits = null != hex ? hex.Trim().TrimStart('#') : string.Empty;
            uint value;
            if ((digits.Length != 6 && digits.Length != 8) ||
                !uint.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                Debug.LogError("invalid hex color : " + hex);
                return new Color(1f, 1f, 1f, 1f);
            }

            if (digits.Length == 6)
            {
                value = (value << 8) | 0xFFu;
            }

            float r = ((value >> 24) & 0xFFu) / 255f;
            float g = ((value >> 16) & 0xFFu) / 255f;
            float b = ((value >> 8) & 0xFFu) / 255f;
            float a = (value & 0xFFu) / 255f;
            return new Color(r, g, b, a);
        }
    }
}
