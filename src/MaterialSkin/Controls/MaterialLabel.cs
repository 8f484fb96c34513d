using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // A label in the manager's font, on its parent's background; the manager gives it the
    // theme's text colour.
    public class MaterialLabel : Label
    {
        public MaterialLabel()
        {
            Font = MaterialSkinManager.Instance.FontRegular;
            BackColor = Color.Transparent;
        }
    }
}
