/*
 * Reads the colour of a single screen pixel through native device-context calls, releasing the
 * context before it returns.
 */
using System;
using System.Drawing;
using PrileRex.Common.Utility;

namespace PrileRex.Tools.Ui
{
    internal class Pixels
    {
        public static Color GetPixelColor(int x, int y)
        {
            var dc = NativeMethods.GetDC(IntPtr.Zero);
            var pixel = NativeMethods.GetPixel(dc, x, y);
            NativeMethods.ReleaseDC(IntPtr.Zero, dc);

            // The value holds red in the low byte, then green, then blue. For example, 0x00336699
            // gives R=0x99, G=0x66 and B=0x33.
            return Color.FromArgb((int)(pixel & 0x000000FF), (int)(pixel & 0x0000FF00) >> 8, (int)(pixel & 0x00FF0000) >> 16);
        }
    }
}
