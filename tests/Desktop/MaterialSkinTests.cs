using System.Drawing;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using Xunit;

namespace Tests.Desktop
{
    public class MaterialSkinTests
    {
        private class ClickableSelector : MaterialTabSelector
        {
            public void ClickAt(int x, int y) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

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
                Assert.Equal(Color.White.ToArgb(), label.ForeColor.ToArgb());
                Assert.Equal(0x333333.ToColor(), tabs.TabPages[0].BackColor);

                manager.ColorScheme = new ColorScheme(Primary.Green600, Primary.Green700, Primary.Green200, Accent.Red100, TextShade.WHITE);
                Assert.Equal(Color.FromArgb(0x43, 0xA0, 0x47), PixelOf(button, 50, 3));
                Assert.Equal(Color.FromArgb(0x43, 0xA0, 0x47), PixelOf(selector, 2, 2));
                Assert.Equal(Color.FromArgb(0x38, 0x8E, 0x3C), PixelOf(form, 5, 5));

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

            selector.ClickAt(250, 20);
            Assert.Same(tabs.TabPages[2], tabs.SelectedTab);
            selector.ClickAt(120, 20);
            Assert.Same(tabs.TabPages[1], tabs.SelectedTab);
        }

        [Theory]
        [InlineData(Primary.BlueGrey500, "#607D8B")]
        [InlineData(Primary.BlueGrey800, "#37474F")]
        [InlineData(Primary.BlueGrey900, "#263238")]
        [InlineData(Primary.Indigo100, "#C5CAE9")]
        [InlineData(Primary.Indigo500, "#3F51B5")]
        [InlineData(Primary.Indigo700, "#303F9F")]
        [InlineData(Primary.Green200, "#A5D6A7")]
        [InlineData(Primary.Green600, "#43A047")]
        [InlineData(Primary.Green700, "#388E3C")]
        [InlineData(Primary.Red600, "#E53935")]
        [InlineData(Primary.Red900, "#B71C1C")]
        [InlineData(Accent.LightBlue200, "#40C4FF")]
        [InlineData(Accent.Pink200, "#FF4081")]
        [InlineData(Accent.Red100, "#FF8A80")]
        [InlineData(Accent.LightGreen700, "#64DD17")]
        [InlineData(TextShade.WHITE, "#FFFFFF")]
        public void EachPaletteValueTurnsIntoItsColour(object value, string html)
        {
            var scheme = value is Primary p ? new ColorScheme(p, p, p, Accent.Pink200, TextShade.WHITE)
                : value is Accent a ? new ColorScheme(Primary.Red600, Primary.Red900, Primary.Green200, a, TextShade.WHITE)
                : new ColorScheme(Primary.Red600, Primary.Red900, Primary.Green200, Accent.Pink200, (TextShade)value);
            var colour = value is Primary ? scheme.PrimaryColor : value is Accent ? scheme.AccentColor : scheme.TextColor;
            Assert.Equal(ColorTranslator.FromHtml(html).ToArgb(), colour.ToArgb());
            if (value is Primary)
            {
                Assert.Equal(colour, scheme.DarkPrimaryColor);
            }
        }
    }
}
