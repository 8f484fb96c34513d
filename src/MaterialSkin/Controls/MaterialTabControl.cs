using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    // A TabControl without headers of its own: its pages fill it, and a MaterialTabSelector
    // shows the headers.
    public class MaterialTabControl : TabControl
    {
        public override Rectangle DisplayRectangle => ClientRectangle;
    }
}
