/*
 * Drawing helpers: one builds a rounded-rectangle outline path, and one blends two colours to an
 * opaque RGB using a weight on the 0–255 alpha scale.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MaterialSkin
{
    static class DrawHelper
    {
        /// <summary>
        /// Traces clockwise from the top edge, drawing each straight edge and then a corner arc of
        /// diameter 2*radius. The arcs' start angles 270, 0, 90 and 180 place them at the
        /// top-right, bottom-right, bottom-left and top-left corners. GraphicsPath joins each
        /// segment's end to the next one's start, so the outline stays connected. The caller owns
        /// the returned path and should dispose it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GraphicsPath CreateRoundRect(float x, float y, float width, float height, float radius)
        { 
            GraphicsPath gp = new GraphicsPath();

            gp.AddLine(x + radius, y, x + width - radius * 2, y);
            gp.AddArc(x + width - radius * 2, y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(x + width, y + radius, x + width, y + height - radius * 2);
            gp.AddArc(x + width - radius * 2, y + height - radius * 2, radius * 2, radius * 2, 0, 90);
            gp.AddLine(x + width - radius * 2, y + height, x + radius, y + height);
            gp.AddArc(x, y + height - radius * 2, radius * 2, radius * 2, 90, 90);
            gp.AddLine(x, y + height - radius * 2, x, y + radius);
            gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            return gp;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GraphicsPath CreateRoundRect(Rectangle rect, float radius)
        {
            return CreateRoundRect(rect.X, rect.Y, rect.Width, rect.Height, radius);
        }

        //blend frontColor into the backgroundColor at alpha, the result color has no alpha component
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color BlendColor(Color backgroundColor, Color frontColor, double blend)
        {
            // The weight is on the 0–255 scale: 51 gives ratio 0.2, so a background R of 200 under
            // a front R of 100 becomes 200*0.8 + 100*0.2 = 180. Each sum is truncated by the int
            // cast. A weight outside 0–255 can push a component outside that range, and
            // Color.FromArgb then throws.
            double ratio = blend / 255d;
            double invRatio = 1d - ratio;
            int red = (int)(backgroundColor.R * invRatio + frontColor.R * ratio);
            int green = (int)(backgroundColor.G * invRatio + frontColor.G * ratio);
            int blue = (int)(backgroundColor.B * invRatio + frontColor.B * ratio);
            return Color.FromArgb(
                red,
                green,
                blue);
        }
        //blend the frontColor into the backgroundColor at the alpha of frontColor
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color BlendColor(Color backgroundColor, Color frontColor)
        {
            // A fully opaque front colour (A 255) gives its own RGB, and a transparent one (A 0)
            // gives the background's.
            return BlendColor(backgroundColor, frontColor, frontColor.A);
        }
    }
}
