/*
 * Mirrors a MaterialTabControl: it subscribes to the control's selection and page events and
 * repaints when they fire. Clicks are turned back into SelectedIndex. Headers are laid out by
 * HeaderBounds, which divides the width evenly among the pages. Colours and font come from the
 * manager at each paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // Draws one header per page of BaseTabControl, side by side in equal widths, and selects the
    // page whose header is clicked. The selected header is underlined in the accent colour.
    public class MaterialTabSelector : Control
    {
        private const int INDICATOR_HEIGHT = 2;

        /// <summary>
        /// May be null; both clicking and painting then do nothing beyond clearing the background.
        /// </summary>
        private MaterialTabControl baseTabControl;

        public MaterialTabSelector()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Height = 48;
        }

        public MaterialTabControl BaseTabControl
        {
            get { return baseTabControl; }
            set
            {
                // Unhooks the old control so that it no longer repaints this selector after being
                // replaced.
                if (baseTabControl != null)
                {
                    baseTabControl.SelectedIndexChanged -= OnBaseChanged;
                    baseTabControl.ControlAdded -= OnBaseChanged;
                    baseTabControl.ControlRemoved -= OnBaseChanged;
                }
                baseTabControl = value;
                if (baseTabControl != null)
                {
                    // Adding or removing a page changes the header count, so those events repaint
                    // too.
                    baseTabControl.SelectedIndexChanged += OnBaseChanged;
                    baseTabControl.ControlAdded += OnBaseChanged;
                    baseTabControl.ControlRemoved += OnBaseChanged;
                }
                Invalidate();
            }
        }

        private void OnBaseChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private Rectangle HeaderBounds(int index)
        {
            // Integer division leaves any remainder unused at the right: 1000 pixels over 3 pages
            // gives 333 each. This is only called inside loops over TabCount, so zero pages never
            // reaches the division.
            int width = Width / baseTabControl.TabCount;
            return new Rectangle(index * width, 0, width, Height);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (baseTabControl == null)
            {
                return;
            }
            // Headers are adjacent and Contains excludes the right edge, so at most one matches.
            for (int i = 0; i < baseTabControl.TabCount; i++)
            {
                if (HeaderBounds(i).Contains(e.Location))
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which repaints the
                    // selector through OnBaseChanged.
                    baseTabControl.SelectedIndex = i;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var scheme = MaterialSkinManager.Instance.ColorScheme;
            var g = e.Graphics;
            g.Clear(scheme.PrimaryColor);
            if (baseTabControl == null)
            {
                return;
            }
            // Headers that are not selected have their text half blended into the background.
            var dimText = DrawHelper.BlendColor(scheme.PrimaryColor, scheme.TextColor, 128);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var accent = new SolidBrush(scheme.AccentColor))
            {
                for (int i = 0; i < baseTabControl.TabCount; i++)
                {
                    var bounds = HeaderBounds(i);
                    // A SelectedIndex of -1 leaves every header dimmed and none underlined.
                    bool selected = i == baseTabControl.SelectedIndex;
                    using (var text = new SolidBrush(selected ? scheme.TextColor : dimText))
                    {
                        g.DrawString(baseTabControl.TabPages[i].Text, MaterialSkinManager.Instance.FontMedium, text, bounds, format);
                    }
                    if (selected)
                    {
                        // The underline takes the bottom 2 pixels of the header's full width.
                        g.FillRectangle(accent, bounds.X, bounds.Bottom - INDICATOR_HEIGHT, bounds.Width, INDICATOR_HEIGHT);
                    }
                }
            }
        }
    }
}
