using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.View
{
    /// <summary>
    /// The form that WeChat's button1 opens. Nothing in the program says more of it, so it is a
    /// plain form.
    /// </summary>
    public class MeituFrm : Form
    {
        public MeituFrm()
        {
            base.ClientSize = new Size(640, 480);
            base.Name = "MeituFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.Text = "美图";
        }
    }
}
