using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Xunit;

namespace GaltarixPrinolorImportConnector.Tests
{
    public class FormTests
    {
        [Fact]
        public void ConfigurationToolMainWindowIsBuiltWithItsLayoutAndTexts()
        {
            string folder = TestData.Folder;
            using (frmConfigMain form = new frmConfigMain())
            {
                Assert.False(string.IsNullOrEmpty(form.Text));
                Assert.NotEmpty(form.Controls.Cast<Control>());
            }
        }
    }
}
