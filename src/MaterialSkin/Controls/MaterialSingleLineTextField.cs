/*
 * Wraps a borderless TextBox that does all the editing, while this control only paints the
 * underline below it. Focus changes in the inner box repaint the line, and colour changes on the
 * outer control are passed down to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // A one-line text box without a border on its parent's background, underlined in the
    // divider colour, or in the accent colour while it has the focus. Text is what was typed.
    public class MaterialSingleLineTextField : Control
    {
        /// <summary>
        /// Holds the text and handles all typing.
        /// </summary>
        private readonly TextBox textBox = new TextBox { BorderStyle = BorderStyle.None };

        public MaterialSingleLineTextField()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Font = MaterialSkinManager.Instance.FontRegular;
            textBox.BackColor = BackColor;
            textBox.GotFocus += (s, e) => Invalidate();
            textBox.LostFocus += (s, e) => Invalidate();
            // Forwards typing so that subscribers to this control's TextChanged see it.
            textBox.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(textBox);
            // Five pixels below the inner box leave room for the underline.
            Height = textBox.Height + 5;
        }

        /// <summary>
        /// The text lives only in the inner box; the base Control text is not used.
        /// </summary>
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The inner box spans the full width, pinned to the top.
            textBox.SetBounds(0, 0, Width, textBox.Height);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            textBox.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // The manager sets ForeColor, and it reaches the typed text only through this.
            textBox.ForeColor = ForeColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var manager = MaterialSkinManager.Instance;
            e.Graphics.Clear(BackColor);
            bool focused = textBox.Focused;
            using (var line = new SolidBrush(focused ? manager.ColorScheme.AccentColor : manager.DividerColor))
            {
                // With Height 28, the focused line covers y 26–27 and the unfocused one y 27 only.
                e.Graphics.FillRectangle(line, 0, Height - (focused ? 2 : 1), Width, focused ? 2 : 1);
            }
        }
    }
}
