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

        [Fact]
        public void AdministrationHostOpensThePluginConfigurationWindow()
        {
            string folder = TestData.Folder;
            Type opened = null;
            Thread closer = new Thread(() =>
            {
                for (int i = 0; i < 300 && opened == null; i++)
                {
                    Thread.Sleep(100);
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (f.GetType().Name == "frmConfigMainEx" && f.IsHandleCreated)
                        {
                            opened = f.GetType();
                            f.BeginInvoke(new Action(f.Close));
                        }
                    }
                }
            });
            closer.IsBackground = true;
            closer.Start();

            MenuBarAEF plugin = new MenuBarAEF();
            plugin.AdminApp = new Galtarix.AscentCaptureAdminMod.AdminApplication();
            object argument = "GARDANIX-Electronic-Documents-ConfigMenu";
            short cancel = 0;
            short result = plugin.ActionEvent(15, ref argument, ref cancel);

            Assert.Equal(1, result);
            Assert.NotNull(opened);
        }
    }
}
