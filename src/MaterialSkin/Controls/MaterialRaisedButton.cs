/*
 * Reuses the hover and pressed flags from MaterialFlatButton and only replaces painting: a rounded
 * primary-colour shape with centred text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // A button filled with the scheme's primary colour, lighter under the mouse and darker
    // while pressed, with its text in the scheme's text colour.
    public class MaterialRaisedButton : MaterialFlatButton
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            var scheme = MaterialSkinManager.Instance.ColorScheme;
            var g = e.Graphics;
            // The parent's background fills the corners left outside the rounded shape.
            g.Clear(Parent?.BackColor ?? MaterialSkinManager.Instance.BackgroundColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // A press darkens the fill toward black, while hover lightens it toward white; pressed
            // is checked first.
            var fill = pressed ? DrawHelper.BlendColor(scheme.PrimaryColor, Color.Black, 51)
                : hover ? DrawHelper.BlendColor(scheme.PrimaryColor, Color.White, 31)
                : scheme.PrimaryColor;
            // One pixel less than the size keeps the right and bottom edges of the shape inside
            // the client area.
            using (var path = DrawHelper.CreateRoundRect(0, 0, Width - 1, Height - 1, 2))
            using (var brush = new SolidBrush(fill))
            {
                g.FillPath(brush, path);
            }
            using (var text = new SolidBrush(scheme.TextColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(Text, Font, text, ClientRectangle, format);
            }
        }
    }
}
