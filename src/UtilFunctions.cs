/*
 * Turns a WPF Color into an HTML-style #RRGGBB string.
 */
using System;
using System.Windows.Media;

namespace MobileAccessConfiguration
{
    public static class UtilFunctions
    {
        public static String ToHTMLHex(Color color)
        {
            // Substring(3) drops the "#" and the two alpha digits: "#FF008044" becomes "#008044".
            return "#" + color.ToString().Substring(3);
        }
    }
}
