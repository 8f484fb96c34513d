using System.Windows.Forms;
using System.Resources;
using System.ServiceModel;
using System.Drawing.Design;
using System.Data.SQLite;
using System.Net.Sockets;

namespace MaterialSkin
{
}
