using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Xunit;

namespace GaltarixPrinolorImportConnector.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Each window that lays out through its form resources, built as the program builds it and
        /// shown: every visible control it creates lies inside its parent and covers no sibling.
        /// </summary>
        [Theory]
        [InlineData("frmConfigMain")]
        [InlineData("frmEditDestination")]
        [InlineData("frmEditConnector")]
        [InlineData("frmEditPop3MB")]
        [InlineData("frmEditOAuthLogin")]
        [InlineData("frmEditSmtpOutbound")]
        [InlineData("frmManageAuthServers")]
        [InlineData("frmCaptureCredentials")]
        [InlineData("frmEditDestMapping")]
        [InlineData("frmAddQueue")]
        [InlineData("frmEditOAuthAddServer")]
        [InlineData("AboutForm")]
        [InlineData("LanguageForm")]
        public void FormControlsLieInsideTheirParentsWithoutOverlap(string name)
        {
            string folder = TestData.Folder;
            // The program starts with the main window, whose load reads what the dialogs take as loaded.
            using Form main = new frmConfigMain();
            main.Show();
            ConfigInfo configuration = ConfigInfo.Load(true);
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            DestinationConfig destination = new DestinationConfig();
            destination.Default();
            Form form = name switch
            {
                "frmConfigMain" => main,
                "frmEditDestination" => new frmEditDestination(destination, configuration, null),
                "frmEditConnector" => BrandProviderRegistry.Instance().CreateNewEditConnectionForm(connection, configuration),
                "frmEditPop3MB" => new frmEditPop3MB(configuration, connection, new Pop3MailBox()),
                "frmEditOAuthLogin" => new frmEditOAuthLogin("", frmEditOAuthLogin.GrantType.AUTHORIZATION_CODE, Pop3MailBox.eProtocol.SMTPOUTBOUND, "user"),
                "frmEditSmtpOutbound" => new frmEditSmtpOutbound(configuration, connection, new SmtpOutboundMailBox()),
                "frmManageAuthServers" => new frmManageAuthServers(),
                "frmCaptureCredentials" => new frmCaptureCredentials(configuration),
                "frmEditDestMapping" => BrandProviderRegistry.Instance().CreateNewDestMappingForm(connection, null, configuration),
                "frmAddQueue" => new frmAddQueue(),
                "frmEditOAuthAddServer" => new frmEditOAuthAddServer(),
                "AboutForm" => new AboutForm(),
                _ => new LanguageForm(configuration, new frmConfigMainEx()),
            };
            using (form)
            {
                form.Show();
                Application.DoEvents();
                AssertLaidOut(form);
            }
        }

        // Controls the form's code creates carry a name; the framework's inner parts of a control don't.
        private static void AssertLaidOut(Control parent)
        {
            Control[] shown = parent.Controls.Cast<Control>().Where(c => c.Visible && c.Name.Length > 0).ToArray();
            foreach (Control control in shown)
            {
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), control.Name + " lies outside " + parent.Name);
                Control covered = shown.FirstOrDefault(c => c != control && c.Bounds.IntersectsWith(control.Bounds));
                Assert.True(covered == null, control.Name + " covers " + covered?.Name);
                AssertLaidOut(control);
            }
        }
    }
}
