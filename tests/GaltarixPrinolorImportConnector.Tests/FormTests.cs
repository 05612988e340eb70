using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar;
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

        /// <summary>
        /// The …Ex window shows each connection's destination mappings under it: a click on the first mapping of
        /// the second connection enables the mapping links, and Down moves that mapping in the saved configuration.
        /// </summary>
        [Fact]
        public void AClickOnAMappingEnablesItsLinksAndDownMovesItInTheConfiguration()
        {
            string folder = TestData.Folder;
            ConfigInfo configuration = ConfigInfo.Load(true);
            configuration.Connections.Clear();
            for (int c = 1; c <= 2; c++)
            {
                ConnectionConfig connection = new ConnectionConfig();
                connection.Default();
                connection.ConnectionName = "Conn" + c;
                foreach (string service in new[] { "A" + c, "B" + c })
                    connection.DesinationMappings.Add(new ConnectionConfig.ConnectionDestinationMapping { Id = connection.DesinationMappings.Count + 1, Service = service });
                configuration.Connections.Add(connection);
            }
            configuration.SaveConfig();
            using frmConfigMainEx form = new frmConfigMainEx();
            // The window reports in a message box that the data folder has no XML types; the timer closes it.
            using System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
            closer.Start();
            form.Show();
            closer.Stop();
            Application.DoEvents();
            GridControl grid = Field<GridControl>(form, "gridConfigMainExConnections");
            // Lines: captions, Conn1, its captions, A1, B1, Conn2, its captions, A2.
            int line = grid.Font.Height + 6;
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 7 * line + line / 2, 0) });
            Application.DoEvents();
            Assert.Equal("gridViewDestinationMappings", grid.FocusedView.Name);
            Assert.Equal(1, grid.FocusedView.SourceRowHandle);
            NavBarItem down = Field<NavBarItem>(form, "nbItConfigMainExDestimappingDown");
            Assert.True(down.Enabled && Field<NavBarItem>(form, "nbItConfigMainExDestimappingRemove").Enabled);
            new NavBarItemLink(down).PerformClick();
            Assert.Equal(new[] { "B2", "A2" }, ConfigInfo.Load(true).Connections[1].DesinationMappings.Select(m => m.Service));
        }

        /// <summary>
        /// A routing rule whose destination is gone opens with its stored recipient filter, not "*".
        /// </summary>
        [Fact]
        public void ARuleWhoseDestinationIsGoneShowsItsRecipientFilter()
        {
            string folder = TestData.Folder;
            ConfigInfo configuration = ConfigInfo.Load(true);
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            ConnectionConfig.ConnectionDestinationMapping mapping = new ConnectionConfig.ConnectionDestinationMapping { Id = 1, DestinationId = 999, Service = "EMAIL", RecipientList = "orders@example.com" };
            connection.DesinationMappings.Add(mapping);
            using (Form form = BrandProviderRegistry.Instance().CreateNewDestMappingForm(connection, mapping, configuration))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("orders@example.com", Field<TextBox>(form, "txtRecipientFilter").Text);
            }
        }

        /// <summary>
        /// In a connection's input list sorted by name, a click on an input's active box keeps the sort and that
        /// input as the current row.
        /// </summary>
        [Fact]
        public void TogglingAnInputInASortedListKeepsTheSortAndTheInput()
        {
            string folder = TestData.Folder;
            ConfigInfo configuration = ConfigInfo.Load(true);
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            foreach (string name in new[] { "c", "a", "b" })
                connection.FolderImportConfigList.Add(new FolderImportConfig { DisplayName = name, IsActive = true });
            using (Form form = BrandProviderRegistry.Instance().CreateNewEditConnectionForm(connection, configuration))
            {
                form.Show();
                Application.DoEvents();
                DataGridView grid = Field<DataGridView>(form, "grdPop3");
                grid.Sort(grid.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                grid.CurrentCell = grid[1, 0];
                form.GetType().GetMethod("grdPop3_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(0, 0) });
                Assert.Equal(new object[] { "a", "b", "c" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                Assert.Equal("a", ((FolderImportConfig)grid.CurrentRow.Tag).DisplayName);
            }
        }

        /// <summary>
        /// A rule whose destination no longer exists opens with its stored recipient list, not the "*" that a save
        /// would write over it.
        /// </summary>
        [Fact]
        public void ARuleWhoseDestinationIsGoneOpensWithItsRecipientList()
        {
            string folder = TestData.Folder;
            ConfigInfo configuration = ConfigInfo.Load(true);
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            ConnectionConfig.ConnectionDestinationMapping mapping = new ConnectionConfig.ConnectionDestinationMapping
                { Id = 1, Service = "S", DestinationId = 999, RecipientList = "100,200" };
            using (frmEditPrinolorDestMapping form = new frmEditPrinolorDestMapping(connection, mapping, configuration))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("100,200", Field<TextBox>(form, "txtRecipientFilter").Text);
            }
        }

        /// <summary>
        /// When the sign-in browser cannot start (here: no browser runtime), the sign-in returns with an error
        /// instead of leaving a blank window and no answer.
        /// </summary>
        [Fact]
        public void ASignInWhoseBrowserCannotStartReturnsAnError()
        {
            Tuple<string, string> result = null;
            Thread signIn = new Thread(() => result = new frmEditOAuth2GetAuthCode().AcquireAuthorizationCode(
                "verifier", "tenant", "client", "http://localhost/", "scope", "http://127.0.0.1:1/authorize")) { IsBackground = true };
            signIn.Start();
            Assert.True(signIn.Join(20000), "the sign-in did not return");
            Assert.Equal("", result.Item1);
            Assert.NotEqual("", result.Item2);
        }

        /// <summary>
        /// A connection whose certificate check is off lets its own server pass with a certificate error; another
        /// server's certificate is still checked.
        /// </summary>
        [Fact]
        public void AnUncheckedConnectionLetsOnlyItsOwnServerPassWithACertificateError()
        {
            string folder = TestData.Folder;
            ConfigInfo configuration = ConfigInfo.Load(true);
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            connection.TwsUrl = "https://mc.example.org:25086/soap/tws";
            using (Form form = BrandProviderRegistry.Instance().CreateNewEditConnectionForm(connection, configuration))
            {
                form.Show();
                Application.DoEvents();
                RemoteCertificateValidationCallback check = ServicePointManager.ServerCertificateValidationCallback;
                Assert.True(check(WebRequest.Create("https://mc.example.org:25086/soap/tws"), null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
                Assert.False(check(WebRequest.Create("https://login.example.org/token"), null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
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
