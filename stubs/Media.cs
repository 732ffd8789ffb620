// Stand-in for WPF's System.Windows.Media (Windows-only): Color and ColorConverter, with only the
// members that the library calls.
using System;
using System.Globalization;

namespace System.Windows.Media
{
    /// <summary>
    /// An ARGB colour with value equality. A, R, G and B are settable so that DataContractSerializer
    /// writes and reads them.
    /// </summary>
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { A = 255, R = r, G = g, B = b };
        }

        /// <summary>
        /// Upper-case #AARRGGBB.
        /// </summary>
        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public static class ColorConverter
    {
        /// <summary>
        /// Reads "#RRGGBB" (opaque) or "#AARRGGBB"; anything else throws FormatException.
        /// </summary>
        public static object ConvertFromString(string value)
        {
            if (value == null || (value.Length != 7 && value.Length != 9) || value[0] != '#')
                throw new FormatException("Not a #RRGGBB or #AARRGGBB colour: " + value);
            uint argb = uint.Parse(value.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            if (value.Length == 7)
                argb |= 0xFF000000;
            return new Color { A = (byte)(argb >> 24), R = (byte)(argb >> 16), G = (byte)(argb >> 8), B = (byte)argb };
        }
    }
}
