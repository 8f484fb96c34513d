/*
 * Tracks hover and press from the mouse events and repaints on each change. OnPaint picks the fill
 * from those two flags and centres the text in the client area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // A button without a fill of its own: its text in the theme's text colour on its parent's
    // background, which lightens under the mouse and more while pressed.
    public class MaterialFlatButton : Button
    {
        /// <summary>
        /// Protected so that MaterialRaisedButton paints from the same state.
        /// </summary>
        protected bool hover, pressed;

        public MaterialFlatButton()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Font = MaterialSkinManager.Instance.FontMedium;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving clears both flags, so the button is drawn plain again even while the mouse
            // button is still held.
            hover = pressed = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pressed = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var manager = MaterialSkinManager.Instance;
            // A button without a parent paints on the manager's background colour instead.
            var back = Parent?.BackColor ?? manager.BackgroundColor;
            // Pressed is checked before hover, so a pressed button under the mouse gets the
            // stronger blend.
            e.Graphics.Clear(pressed ? DrawHelper.BlendColor(back, Color.White, 51) : hover ? DrawHelper.BlendColor(back, Color.White, 31) : back);
            using (var text = new SolidBrush(manager.TextColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawString(Text, Font, text, ClientRectangle, format);
            }
        }
    }
}
