/*
 * A single shared instance, created on first use of Instance, holds the dark theme's colours and
 * fonts and the current colour scheme. Controls read these while they paint. Forms registered with
 * AddFormToManage get the theme applied at once and again whenever Theme or ColorScheme is set,
 * through a recursive walk of their controls.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin.Controls;

namespace MaterialSkin
{
    public class MaterialSkinManager
    {
        public enum Themes
        {
            DARK
        }

        private static MaterialSkinManager instance;
        public static MaterialSkinManager Instance => instance ?? (instance = new MaterialSkinManager());

        /// <summary>
        /// A form leaves this list when it is disposed.
        /// </summary>
        private readonly List<MaterialForm> formsToManage = new List<MaterialForm>();
        /// <summary>
        /// DARK is the only theme, but setting it still reapplies colours to every form.
        /// </summary>
        private Themes theme = Themes.DARK;
        /// <summary>
        /// The scheme in use until a caller assigns another.
        /// </summary>
        private ColorScheme colorScheme = new ColorScheme(Primary.Indigo500, Primary.Indigo700, Primary.Indigo100, Accent.Pink200, TextShade.WHITE);

        // The dark theme: text and lines on the form's background.
        internal readonly Color BackgroundColor = 0x333333.ToColor();
        internal readonly Color TextColor = Color.White;
        /// <summary>
        /// The line colour for unfocused text fields: the background lightened by the same 31 used
        /// for hover.
        /// </summary>
        internal readonly Color DividerColor = DrawHelper.BlendColor(0x333333.ToColor(), Color.White, 31);
        /// <summary>
        /// Shared by every control; constructors copy them into their Font property.
        /// </summary>
        internal readonly Font FontMedium = new Font("Microsoft YaHei", 10f, FontStyle.Bold);
        internal readonly Font FontRegular = new Font("Microsoft YaHei", 10f);
        internal readonly Font FontTitle = new Font("Microsoft YaHei", 12f, FontStyle.Bold);

        private MaterialSkinManager()
        {
        }

        public Themes Theme
        {
            get { return theme; }
            set
            {
                theme = value;
                UpdateForms();
            }
        }

        public ColorScheme ColorScheme
        {
            get { return colorScheme; }
            set
            {
                colorScheme = value;
                UpdateForms();
            }
        }

        public void AddFormToManage(MaterialForm form)
        {
            formsToManage.Add(form);
            // Removing the form on Dispose keeps UpdateForms from touching disposed forms.
            form.Disposed += (s, e) => formsToManage.Remove(form);
            // The theme is applied as soon as the form is registered.
            UpdateControl(form);
        }

        private void UpdateForms()
        {
            foreach (var form in formsToManage)
            {
                UpdateControl(form);
            }
        }

        // Properties that a control can't read from the manager while it paints are set here;
        // everything is then repainted in the new colours.
        private void UpdateControl(Control control)
        {
            if (control is MaterialForm)
            {
                control.BackColor = BackgroundColor;
            }
            if (control is MaterialLabel || control is MaterialSingleLineTextField)
            {
                control.ForeColor = TextColor;
            }
            // Tab pages are filled here because MaterialTabControl has no own background.
            if (control is MaterialTabControl tabControl)
            {
                foreach (TabPage page in tabControl.TabPages)
                {
                    page.BackColor = BackgroundColor;
                }
            }
            foreach (Control child in control.Controls)
            {
                UpdateControl(child);
            }
            // Invalidates after the children, so each control repaints with the colours and scheme
            // it reads in OnPaint.
            control.Invalidate();
        }
    }
}
