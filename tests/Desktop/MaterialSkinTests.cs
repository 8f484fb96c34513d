/*
 * Checks MaterialSkin controls by drawing them into bitmaps and reading single pixels. A form
 * handed to the skin manager takes the colours of each ColorScheme assigned afterwards. A click on
 * a tab selector picks the page under its header, and a palette constant becomes the colour it
 * names. ClickableSelector and PixelOf give the tests a protected mouse handler and the painted
 * colours.
 */
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using Xunit;

namespace Tests.Desktop
{
    public class MaterialSkinTests
    {
        /// <summary>
        /// Exposes the protected OnMouseUp so a test can click at a point without a real mouse:
        /// left button, one click, wheel delta 0.
        /// </summary>
        private class ClickableSelector : MaterialTabSelector
        {
            public void ClickAt(int x, int y) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Reads the colour the control paints at (x, y), relative to the control, by rendering the
        /// whole control into a bitmap of its own size.
        /// </summary>
        private static Color PixelOf(Control control, int x, int y)
        {
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                return bitmap.GetPixel(x, y);
            }
        }

        [Fact]
        public void ChangingTheColorSchemeRecoloursTheManagedForm()
        {
            var manager = MaterialSkinManager.Instance;
            using (var form = new MaterialForm { Size = new Size(400, 300) })
            {
                var panel = new Panel { Dock = DockStyle.Fill };
                var label = new MaterialLabel();
                var button = new MaterialRaisedButton { Bounds = new Rectangle(10, 10, 100, 36) };
                var tabs = new MaterialTabControl();
                tabs.TabPages.Add("page");
                var selector = new ClickableSelector { BaseTabControl = tabs, Bounds = new Rectangle(10, 60, 200, 48) };
                panel.Controls.AddRange(new Control[] { label, button, selector, tabs });
                form.Controls.Add(panel);
                manager.AddFormToManage(form);
                // These two checks run before this test assigns any ColorScheme: white label text
                // and a 0x333333 page background.
                Assert.Equal(Color.White.ToArgb(), label.ForeColor.ToArgb());
                Assert.Equal(0x333333.ToColor(), tabs.TabPages[0].BackColor);

                // The first argument colours the raised button and the selector, Green600's
                // 0x43A047. The second colours the form at (5, 5), Green700's 0x388E3C.
                manager.ColorScheme = new ColorScheme(Primary.Green600, Primary.Green700, Primary.Green200, Accent.Red100, TextShade.WHITE);
                Assert.Equal(Color.FromArgb(0x43, 0xA0, 0x47), PixelOf(button, 50, 3));
                Assert.Equal(Color.FromArgb(0x43, 0xA0, 0x47), PixelOf(selector, 2, 2));
                Assert.Equal(Color.FromArgb(0x38, 0x8E, 0x3C), PixelOf(form, 5, 5));

                // A second assignment repaints the same controls, so recolouring happens on every
                // change and not only the first: Red600 gives the button 0xE53935 and Red900 gives
                // the form 0xB71C1C.
                manager.ColorScheme = new ColorScheme(Primary.Red600, Primary.Red900, Primary.Green200, Accent.LightGreen700, TextShade.WHITE);
                Assert.Equal(Color.FromArgb(0xE5, 0x39, 0x35), PixelOf(button, 50, 3));
                Assert.Equal(Color.FromArgb(0xB7, 0x1C, 0x1C), PixelOf(form, 5, 5));
            }
        }

        [Fact]
        public void ClickingAHeaderSelectsItsPage()
        {
            var tabs = new MaterialTabControl { Size = new Size(300, 200) };
            tabs.TabPages.Add("one");
            tabs.TabPages.Add("two");
            tabs.TabPages.Add("three");
            var selector = new ClickableSelector { BaseTabControl = tabs, Size = new Size(300, 48) };

            // The selector is 300 px wide for three pages. A click at x 250 picks the third page
            // and a click at x 120 the second, so the header under the point decides, whatever
            // page was selected before.
            selector.ClickAt(250, 20);
            Assert.Same(tabs.TabPages[2], tabs.SelectedTab);
            selector.ClickAt(120, 20);
            Assert.Same(tabs.TabPages[1], tabs.SelectedTab);
        }

        [Fact]
        public void APaletteValueTurnsIntoItsColour()
        {
            var scheme = new ColorScheme(Primary.Indigo500, Primary.Indigo700, Primary.Indigo100, Accent.Pink200, TextShade.WHITE);
            // Compared through ToArgb, because Color equality also weighs whether a colour is
            // named or known, which can differ for the same ARGB value.
            Assert.Equal(ColorTranslator.FromHtml("#3F51B5").ToArgb(), scheme.PrimaryColor.ToArgb());
        }
    }
}
