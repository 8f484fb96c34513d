/*
 * Small colour conversion helpers and a holder of two process-wide static values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MaterialSkin
{
    public static class ColorExtension
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color ToColor(this int argb)
        {
            // Only the low 24 bits are read, so any alpha byte is dropped and the colour is
            // opaque: 0x3366CC gives R 51, G 102, B 204.
            var red = (argb & 0xFF0000) >> 16;
            var green = (argb & 0xFF00) >> 8;
            var blue = argb & 0xFF;
            return Color.FromArgb(red, green, blue);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color RemoveAlpha(this Color color)
        {
            // FromArgb with three components sets alpha to 255.
            return Color.FromArgb(color.R, color.G, color.B);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int PercentageToColorComponent(this int percentage)
        {
            // Maps 0–100 onto 0–255 and truncates, so 50 gives 127. Nothing is clamped: 120 gives
            // 306, which Color.FromArgb would reject.
            return (int)(percentage / 100.0 * 255);
        }
    }
    class Global
    {
        /// <summary>
        /// These are static and shared by every caller, with no locking here.
        /// </summary>
        internal static Boolean flag = false;
        internal static object JsEvaResult;
    }
}
