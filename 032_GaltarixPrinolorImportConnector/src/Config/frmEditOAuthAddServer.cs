/*
 * Modal dialog that collects a name for a new OAuth server. On Add, the trimmed text must be
 * non-empty and must not match any configured server name, ignoring case. A failed check shows an
 * error and returns focus to the text box. A valid name is stored in the public field and the
 * dialog closes with OK. Cancel or Escape closes with Cancel and leaves the field empty.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
    using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

    public class frmEditOAuthAddServer : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtAddOAuthServerName;
        private Button btnAddOAuthServer;
        private Button btnCloseOAuthServer;
        private ToolTip toolTip1;

        /// <summary>
        /// The caller reads this after an OK result; it stays empty on any other result.
        /// </summary>
        public  string _AuthServerAdded = string.Empty;

        public frmEditOAuthAddServer()
        {
            InitializeComponent();
            // Has to follow InitializeComponent, because it sets text on controls that method
            // creates.
            LocalizeForm();
        }

        private void LocalizeForm()
        {
            this.Text                                 = Resources.frmEditOAuthAddServer;
            btnAddOAuthServer.Text                    = Resources.btnAddOAuthServer;
            btnCloseOAuthServer.Text                  = Resources.btnCloseOAuthServer;

            toolTip1.SetToolTip(this.txtAddOAuthServerName, Resources.Hint_txtAddOAuthServerName);
            toolTip1.SetToolTip(this.btnAddOAuthServer, Resources.Hint_btnAddOAuthServer);
            toolTip1.SetToolTip(this.btnCloseOAuthServer, Resources.Hint_btnCloseOAuthServer);
            
        }

        private void btnAdddNewServer_Click(Object sender, EventArgs e)
        {
            // Trimming rejects input made only of spaces, and the stored name has no outer
            // whitespace.
            string serverName = txtAddOAuthServerName.Text.Trim();

            if (string.IsNullOrEmpty(serverName))
            {
                MessageBox.Show(@"Server name cannot be empty", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtAddOAuthServerName.Focus();
                return;
            }

            // Validate
            var authServers = OAuthServerConfig.GetAllOAuthServerNames();
            // A null list counts as no servers configured; "ServerA" clashes with an existing
            // "servera".
            if (authServers != null && authServers.Contains(serverName, StringComparer.OrdinalIgnoreCase))
            {
                MessageBox.Show($"Entered server '{serverName}' already configured. Please enter a new name", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtAddOAuthServerName.Focus();
                return;
            }

            _AuthServerAdded = serverName;
            
            // Setting DialogResult on the modal form closes it, so the name is stored before that
            // happens.
            DialogResult = DialogResult.OK;
        }

        private void btnCancelNewServer_Click(Object sender, EventArgs e)
        {
            // The button also has DialogResult Cancel and is the form's CancelButton, so Escape
            // gives the same result.
            DialogResult = DialogResult.Cancel;
        }

        // Clean up any resources being used for this form
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components                = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditOAuthAddServer));
            this.txtAddOAuthServerName     = new TextBox();
            this.btnAddOAuthServer         = new Button();
            this.btnCloseOAuthServer       = new Button();
            this.toolTip1                  = new ToolTip(this.components);
            this.SuspendLayout();

            resources.ApplyResources(this.txtAddOAuthServerName, "txtAddOAuthServerName");
            this.txtAddOAuthServerName.Name = "txtAddOAuthServerName";

            resources.ApplyResources(this.btnAddOAuthServer, "btnAddOAuthServer");
            this.btnAddOAuthServer.Name    = "btnAddOAuthServer";
            this.btnAddOAuthServer.UseVisualStyleBackColor = true;
            this.btnAddOAuthServer.Click  += new EventHandler(this.btnAdddNewServer_Click);

            this.btnCloseOAuthServer.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCloseOAuthServer, "btnCloseOAuthServer");
            this.btnCloseOAuthServer.Name  = "btnCloseOAuthServer";
            this.btnCloseOAuthServer.UseVisualStyleBackColor = true;
            this.btnCloseOAuthServer.Click += new EventHandler(this.btnCancelNewServer_Click);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode             = AutoScaleMode.Font;
            this.CancelButton              = this.btnCloseOAuthServer;
            this.Controls.Add(this.btnCloseOAuthServer);
            this.Controls.Add(this.btnAddOAuthServer);
            this.Controls.Add(this.txtAddOAuthServerName);
            this.FormBorderStyle           = FormBorderStyle.Fixed3D;
            this.MaximizeBox               = false;
            this.Name                      = "frmEditOAuthAddServer";
            this.ShowInTaskbar             = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
