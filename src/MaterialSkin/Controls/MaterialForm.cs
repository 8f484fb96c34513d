/*
 * Mouse-down decides what a left press means: a caption box, an edge resize or a title-bar drag.
 * Mouse-move then carries that out or, when idle, shows the matching resize cursor. Mouse-up
 * clears the state and acts on a box only when the press and the release fell on the same box.
 * Painting reads the manager's current scheme each time, so a new scheme shows at the next
 * repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // A borderless form that draws its own title bar: a status bar in the scheme's dark primary
    // colour with the minimise, maximise and close boxes, and under it an action bar in the
    // primary colour with the form's Text. It is moved by its title bar and sized by its right
    // and bottom edges.
    public class MaterialForm : Form
    {
        private const int STATUS_BAR_HEIGHT = 24;
        private const int ACTION_BAR_HEIGHT = 40;
        private const int BOX_WIDTH = 32;
        /// <summary>
        /// Width in pixels of the band along the right and bottom edges that starts a resize.
        /// </summary>
        private const int EDGE = 6;

        private Point dragOffset;
        private bool dragging;
        private bool resizeRight, resizeBottom;
        /// <summary>
        /// -1 means the last left press was not on a box.
        /// </summary>
        private int boxDown = -1;

        public MaterialForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            Padding = new Padding(2, STATUS_BAR_HEIGHT + ACTION_BAR_HEIGHT, 2, 2);
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        // Box 0 closes, 1 maximises, 2 minimises, counted from the right.
        private Rectangle BoxBounds(int box)
        {
            // With Width 800, box 0 is at x 768, box 1 at 736 and box 2 at 704, all 32 wide and
            // the status bar's 24 high.
            return new Rectangle(Width - (box + 1) * BOX_WIDTH, 0, BOX_WIDTH, STATUS_BAR_HEIGHT);
        }

        private int BoxAt(Point p)
        {
            for (int i = 0; i < 3; i++)
            {
                // && binds tighter than ||, so close needs only ControlBox, while maximise and
                // minimise also need their own flags.
                if (ControlBox && (i == 0 || i == 1 && MaximizeBox || i == 2 && MinimizeBox) && BoxBounds(i).Contains(p))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            boxDown = BoxAt(e.Location);
            // Resizing and dragging are allowed only in the Normal state, never while maximised or
            // minimised.
            resizeRight = WindowState == FormWindowState.Normal && e.X >= Width - EDGE;
            resizeBottom = WindowState == FormWindowState.Normal && e.Y >= Height - EDGE;
            // A drag starts only off the boxes and edges, in the top 64 pixels (24 status plus 40
            // action bar).
            dragging = boxDown < 0 && !resizeRight && !resizeBottom && WindowState == FormWindowState.Normal
                && e.Y < STATUS_BAR_HEIGHT + ACTION_BAR_HEIGHT;
            // Offset of the cursor from the form's top-left in screen coordinates, kept so the
            // grabbed point stays under the cursor while the form moves.
            dragOffset = new Point(MousePosition.X - Left, MousePosition.Y - Top);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                Location = new Point(MousePosition.X - dragOffset.X, MousePosition.Y - dragOffset.Y);
            }
            else if (resizeRight || resizeBottom)
            {
                // The cursor's client position becomes the new size. With the cursor at x 900, the
                // width becomes 900 and the height stays the same unless the bottom edge was also
                // grabbed.
                Size = new Size(resizeRight ? e.X : Width, resizeBottom ? e.Y : Height);
            }
            else
            {
                bool right = e.X >= Width - EDGE, bottom = e.Y >= Height - EDGE;
                // When both edges are under the cursor, the diagonal cursor wins.
                Cursor = right && bottom ? Cursors.SizeNWSE : right ? Cursors.SizeWE : bottom ? Cursors.SizeNS : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int box = BoxAt(e.Location);
            // Every release ends a drag or resize, whatever the button.
            dragging = resizeRight = resizeBottom = false;
            // Pressing on close and releasing off it, or on another box, does nothing.
            if (box < 0 || box != boxDown)
            {
                return;
            }
            if (box == 0)
            {
                Close();
            }
            else if (box == 1)
            {
                WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var scheme = MaterialSkinManager.Instance.ColorScheme;
            var g = e.Graphics;
            using (var dark = new SolidBrush(scheme.DarkPrimaryColor))
            using (var primary = new SolidBrush(scheme.PrimaryColor))
            using (var text = new SolidBrush(scheme.TextColor))
            using (var pen = new Pen(scheme.TextColor, 2))
            {
                g.FillRectangle(dark, 0, 0, Width, STATUS_BAR_HEIGHT);
                g.FillRectangle(primary, 0, STATUS_BAR_HEIGHT, Width, ACTION_BAR_HEIGHT);
                var font = MaterialSkinManager.Instance.FontTitle;
                // The title is centred in the action bar. With a font 22 pixels high it is drawn
                // at y 24 + 9 = 33.
                g.DrawString(Text, font, text, 16, STATUS_BAR_HEIGHT + (ACTION_BAR_HEIGHT - font.GetHeight(g)) / 2);
                if (!ControlBox)
                {
                    return;
                }
                // Each box holds a 10x10 sign in its middle.
                var r = BoxBounds(0);
                // For box 0 this gives x = r.X + 11 and y = 7.
                int x = r.X + (BOX_WIDTH - 10) / 2, y = (STATUS_BAR_HEIGHT - 10) / 2;
                g.DrawLine(pen, x, y, x + 10, y + 10);
                g.DrawLine(pen, x, y + 10, x + 10, y);
                if (MaximizeBox)
                {
                    // The other signs are offset one and two box widths left, matching
                    // BoxBounds(1) and BoxBounds(2).
                    g.DrawRectangle(pen, x - BOX_WIDTH, y, 10, 10);
                }
                if (MinimizeBox)
                {
                    g.DrawLine(pen, x - 2 * BOX_WIDTH, y + 10, x - 2 * BOX_WIDTH + 10, y + 10);
                }
            }
        }
    }
}
