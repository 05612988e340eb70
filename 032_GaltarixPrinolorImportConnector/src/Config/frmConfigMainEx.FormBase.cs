using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public partial class frmConfigMainEx : Form
  {
  }
}
