using System.Reflection;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Xunit;

namespace GaltarixPrinolorImportConnector.Tests
{
    public class ResourceTextTests
    {
        [Fact]
        public void MainWindowStatusBarNamesTheService()
        {
            string folder = TestData.Folder;
            using (frmConfigMain form = new frmConfigMain())
            {
                // The main window's own status check: the status text is formatted with the service name.
                typeof(frmConfigMain).GetMethod("CheckSetServiceStatus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                ToolStripStatusLabel label = (ToolStripStatusLabel)typeof(frmConfigMain).GetField("toolStripStatusLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Contains("GARDANIX-ED-KCPlugIn", label.Text);
            }
        }
    }
}
