/*
 * Shows the configured OAuth authorization servers in a drop-down list and writes edits back
 * through OAuthServerConfig. For the selected server it shows the authorization-code URL, the
 * token URL and the scopes for each mail protocol. The constructor fills the list and selects the
 * first entry, which raises SelectedIndexChanged to load that server's fields. Add opens a child
 * dialog, appends the new name, clears the fields and sets _AuthServerAdded. The next OK click
 * saves the server and keeps the dialog open while that flag is set; otherwise OK saves and
 * closes. Remove deletes a server from the configuration after confirmation, except for
 * "MICROSOFT".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

using System.ComponentModel;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class frmManageAuthServers : Form
    {
        /// <summary>
        /// logger variable for Import connector config
        /// </summary>
        private Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditOAuthLogin));

        public frmManageAuthServers()
        {
            InitializeComponent();

            LocalizeForm();

            if (cboAddServersList.Items != null)
            {
                // Any items placed in the list by the designer resources are cleared, so the list
                // holds only names returned by the configuration.
                cboAddServersList.Items.Clear();
                // A null result leaves the list empty. Each name is used as both the key and the
                // display text of its ComboItem.
                List<string> oAuthServerNames = OAuthServerConfig.GetAllOAuthServerNames();
                if (oAuthServerNames != null)
                {
                    foreach (string oAuthServerName in oAuthServerNames)
                        cboAddServersList.Items.Add(new ComboItem(oAuthServerName, oAuthServerName));
                }
                // Selecting index 0 raises SelectedIndexChanged, which loads the first server's
                // URLs and scopes. This step expects the list to hold at least one server.
                cboAddServersList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs after InitializeComponent, so these localized strings replace the captions that
        /// ApplyResources set. It also attaches a hint tooltip to each group, box and button
        /// through toolTip1.
        /// </summary>
        private void LocalizeForm()
        {
            this.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.frmManageAuthServersTitle;

            // Manage OAuth Server controls
            grpManageAuthServers.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grpManageAuthServers;
            lblManageAuthServersServerName.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersServerName;
            btnManageAuthServersAdd.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnManageAuthServersAdd;
            btnManageAuthServersRemove.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnManageAuthServersRemove;
            grpManageAuthServersEndPointURLs.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grpManageAuthServersEndPointURLs;
            lblManageAuthServersAuthCodeURL.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersAuthCodeURL;
            lblManageAuthServersTokenURL.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersTokenURL;
            grpManageAuthServersProtocolScopes.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grpManageAuthServersProtocolScopes;
            lblManageAuthServersIMAPScopes.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersIMAPScopes;
            lblManageAuthServersPOP3Scopes.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersPOP3Scopes;
            lblManageAuthServersMSGraphScopes.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersMSGraphScopes;
            lblManageAuthServersSMTPScopes.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblManageAuthServersSMTPScopes;
            btnManageAuthServersOK.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnManageAuthServersOK;
            btnManageAuthServersCancel.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnManageAuthServersCancel;
            btnManageAuthServersHelp.Text =
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnManageAuthServersHelp;

            toolTip1.SetToolTip(grpManageAuthServers,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_grpManageAuthServers);
            toolTip1.SetToolTip(cboAddServersList,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_cboAddServersList);
            toolTip1.SetToolTip(btnManageAuthServersAdd,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_btnManageAuthServersAdd);
            toolTip1.SetToolTip(btnManageAuthServersRemove,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_btnManageAuthServersRemove);
            toolTip1.SetToolTip(grpManageAuthServersEndPointURLs,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_grpManageAuthServersEndPointURLs);
            toolTip1.SetToolTip(txtAddServerAuthCodeURL,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_txtAddServerAuthCodeURL);
            toolTip1.SetToolTip(txtAddServerTokenUrl,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_txtAddServerTokenUrl);
            toolTip1.SetToolTip(grpManageAuthServersProtocolScopes,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_grpManageAuthServersProtocolScopes);
            toolTip1.SetToolTip(txtAddServerIMAPScopes,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_txtAddServerIMAPScopes);
            toolTip1.SetToolTip(txtAddServerPOP3Scopes,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_txtAddServerPOP3Scopes);
            toolTip1.SetToolTip(txtAddServerMSGraphScopes,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_txtAddServerMSGraphScopes);
            toolTip1.SetToolTip(txtAddServerSMTPScopes,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_txtAddServerSMTPScopes);
            toolTip1.SetToolTip(btnManageAuthServersOK,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_btnManageAuthServersOK);
            toolTip1.SetToolTip(btnManageAuthServersCancel,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_btnManageAuthServersCancel);
            toolTip1.SetToolTip(btnManageAuthServersHelp,
                Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Hint_btnManageAuthServersHelp);
        }

        /// <summary>
        /// Set by a successful Add and cleared by the next OK click. While it is true, OK saves the
        /// new server and keeps the dialog open instead of closing it.
        /// </summary>
        private bool _AuthServerAdded;

        /// <summary>
        /// Reloads every text box from the configuration entry whose key matches the selected
        /// ComboItem. Scopes are looked up per protocol using the eProtocol enum name as text, so
        /// each box shows the scopes stored for IMAP, POP3, MSGraph or SMTPOUTBOUND.
        /// </summary>
        private void cboAddServersList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboItem cboItem = (ComboItem)cboAddServersList.SelectedItem;
            if (cboItem != null)
            {
                OAuthServer oAuthServer = OAuthServerConfig.GetOAuthServer(cboItem.Key);
                // If no configuration entry is found, the boxes keep whatever they showed before.
                if (oAuthServer != null)
                {
                    txtAddServerAuthCodeURL.Text = oAuthServer.AuthCodeURL;
                    txtAddServerTokenUrl.Text = oAuthServer.TokenURL;
                    txtAddServerIMAPScopes.Text =
                        OAuthServerConfig.GetOAuthProtocolScopes(cboItem.Key, Pop3MailBox.eProtocol.IMAP.ToString());
                    txtAddServerPOP3Scopes.Text =
                        OAuthServerConfig.GetOAuthProtocolScopes(cboItem.Key, Pop3MailBox.eProtocol.POP3.ToString());
                    txtAddServerMSGraphScopes.Text =
                        OAuthServerConfig.GetOAuthProtocolScopes(cboItem.Key, Pop3MailBox.eProtocol.MSGraph.ToString());
                    txtAddServerSMTPScopes.Text =
                        OAuthServerConfig.GetOAuthProtocolScopes(cboItem.Key, Pop3MailBox.eProtocol.SMTPOUTBOUND.ToString());
                    // The comparison here is exact and case-sensitive, so only the key "MICROSOFT"
                    // enables the MS Graph and SMTP scope fields. A key such as "Microsoft" would
                    // leave them disabled.
                    if (cboItem.Key == "MICROSOFT")
                    {
                        lblManageAuthServersMSGraphScopes.Enabled = txtAddServerMSGraphScopes.Enabled = true;
                        lblManageAuthServersSMTPScopes.Enabled = txtAddServerSMTPScopes.Enabled = true;
                    }
                    else
                    {
                        lblManageAuthServersMSGraphScopes.Enabled = txtAddServerMSGraphScopes.Enabled = false;
                        lblManageAuthServersSMTPScopes.Enabled = txtAddServerSMTPScopes.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the add-server dialog modally. After a confirmed add, the new server is only shown
        /// in the list; it is written to the configuration when OK is clicked.
        /// </summary>
        private void btnManageAuthServersAdd_Click(object sender, EventArgs e)
        {
            // The text of the current item is kept so that the selection can be restored if the
            // child dialog is not confirmed.
            string previousSelected = cboAddServersList.SelectedItem.ToString();

            frmEditOAuthAddServer editOAuthAddServerFrm = new frmEditOAuthAddServer();

            // The MS Graph and SMTP scope fields are disabled before the child dialog opens, so a
            // newly added server starts with those fields unavailable.
            lblManageAuthServersMSGraphScopes.Enabled = txtAddServerMSGraphScopes.Enabled = false;
            lblManageAuthServersSMTPScopes.Enabled = txtAddServerSMTPScopes.Enabled = false;

            if (DialogResult.OK == editOAuthAddServerFrm.ShowDialog())
            {
                // Add and Remove stay disabled until OK saves the new entry. This keeps at most
                // one unsaved addition pending.
                btnManageAuthServersAdd.Enabled = false;
                btnManageAuthServersRemove.Enabled = false;

                // The new server's name is read from a field of the child dialog after it closes
                // with OK.
                string addedAuthServer = editOAuthAddServerFrm._AuthServerAdded;
                cboAddServersList.Items.Add(new ComboItem(addedAuthServer, addedAuthServer));

                // All URL and scope boxes are emptied so the user can enter the new server's
                // settings.
                txtAddServerAuthCodeURL.Text = txtAddServerTokenUrl.Text = string.Empty;
                txtAddServerIMAPScopes.Text = txtAddServerPOP3Scopes.Text =
                    txtAddServerMSGraphScopes.Text = txtAddServerSMTPScopes.Text = string.Empty;

                cboAddServersList.SelectedItem = addedAuthServer;
                _AuthServerAdded = true;
            }
            else
                cboAddServersList.SelectedItem = previousSelected;

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // on both the OK and the cancel path.
            editOAuthAddServerFrm.Dispose();
        }

        /// <summary>
        /// Removes the selected server after a Yes/No confirmation. The name is compared without
        /// regard to case, so "microsoft" is refused just like "MICROSOFT".
        /// </summary>
        private void btnManageAuthServersRemove_Click(object sender, EventArgs e)
        {
            string selectedOAuthServer = cboAddServersList.SelectedItem.ToString();
            if (selectedOAuthServer.Equals("MICROSOFT", System.StringComparison.OrdinalIgnoreCase))
            {
                // The informational message is built from a localized format string with the
                // protected server name inserted.
                MessageBox.Show(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.CannotDeleteMSAuthServerMessage, "MICROSOFT")
                        , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboAddServersList.SelectedItem = "MICROSOFT";
            }
            else
            {
                if (MessageBox.Show(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.AddNewServerRemoveConfirmMessage, selectedOAuthServer)
                    , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The server is removed from the configuration at once. The Cancel button only
                    // sets DialogResult and does not restore the entry.
                    OAuthServerConfig.RemoveOAuthServer(selectedOAuthServer);
                    if (cboAddServersList.Items.Contains(selectedOAuthServer))
                    {
                        cboAddServersList.Items.Remove(selectedOAuthServer);
                    }
                    // Selecting the first item reloads the fields for a remaining server, so the
                    // removed server's values are no longer shown.
                    cboAddServersList.SelectedIndex = 0;
                    MessageBox.Show(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.AddNewServerRemovePostConfirmMessage, selectedOAuthServer)
                        , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Builds a new OAuthServer from the trimmed text of every box and adds or updates it under
        /// the upper-cased server name. For example, a name shown as "Gmail" is saved under
        /// "GMAIL". Text in disabled MS Graph and SMTP boxes is saved as well, possibly empty.
        /// </summary>
        private void btnManageAuthServersOK_Click(object sender, EventArgs e)
        {
            string addOAuthServerName = cboAddServersList.SelectedItem.ToString();
            string addServerAuthCodeURL = txtAddServerAuthCodeURL.Text.Trim();
            string addServerTokenUrl = txtAddServerTokenUrl.Text.Trim();
            string addServerIMAPScopes = txtAddServerIMAPScopes.Text.Trim();
            string addServerPOP3Scopes = txtAddServerPOP3Scopes.Text.Trim();
            string addServerMSGraphScopes = txtAddServerMSGraphScopes.Text.Trim();
            string addServerSMTPScopes = txtAddServerSMTPScopes.Text.Trim();

            OAuthServer oAuthServer = new OAuthServer();
            oAuthServer.AuthCodeURL = addServerAuthCodeURL;
            oAuthServer.TokenURL = addServerTokenUrl;
            // Each scope key is the upper-cased eProtocol name: IMAP becomes "IMAP", MSGraph
            // becomes "MSGRAPH" and SMTPOUTBOUND stays "SMTPOUTBOUND". All four keys are always
            // present, even when a value is empty.
            oAuthServer.ProtocolScopes = new Dictionary<string, string>();
            oAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.IMAP.ToString().ToUpper(), addServerIMAPScopes);
            oAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.POP3.ToString().ToUpper(), addServerPOP3Scopes);
            oAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.MSGraph.ToString().ToUpper(), addServerMSGraphScopes);
            oAuthServer.ProtocolScopes.Add(Pop3MailBox.eProtocol.SMTPOUTBOUND.ToString().ToUpper(), addServerSMTPScopes);

            OAuthServerConfig.AddOrUpdateOAuthServer(addOAuthServerName.ToString().ToUpper(), oAuthServer);
            // After an add, the dialog stays open. It confirms the save, re-enables Add and
            // Remove, and clears the flag so that the next OK closes the form.
            if (_AuthServerAdded)
            {
                MessageBox.Show(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.AddNewServerAddPostConfirmMessage, addOAuthServerName)
                        , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                btnManageAuthServersAdd.Enabled = true;
                btnManageAuthServersRemove.Enabled = true;
                cboAddServersList.SelectedItem = addOAuthServerName;
                _AuthServerAdded = false;
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        private void btnManageAuthServersCancel_Click(object sender, EventArgs e)
        {
            // Closes the modal form with Cancel. The designer also makes this button the form's
            // CancelButton, so pressing Esc takes the same path.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnManageAuthServersHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// The help shown depends on the active brand provider. An AEFIBrandProvider opens a web
        /// page at "{web help path}\configuration\t_manageauthorizationservers.html"; any other
        /// provider opens HTML help through ConfigInfo.HtmlHelp with the form's window handle.
        /// </summary>
        private void ShowHelp()
        {
            if (BrandProviderRegistry.Instance() is AEFIBrandProvider)
            {
                WebHelp.Instance.ShowHelp(string.Format(@"{0}\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(),
                "configuration\\", "t_manageauthorizationservers.html"));
            }
            else
            {
                ConfigInfo.HtmlHelp(this.Handle, BrandProviderRegistry.Instance().GetHelpPath(), 15, 15);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing the container also releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageAuthServers));
            this.btnManageAuthServersRemove = new System.Windows.Forms.Button();
            this.cboAddServersList = new System.Windows.Forms.ComboBox();
            this.lblManageAuthServersTokenURL = new System.Windows.Forms.Label();
            this.lblManageAuthServersAuthCodeURL = new System.Windows.Forms.Label();
            this.txtAddServerTokenUrl = new System.Windows.Forms.TextBox();
            this.txtAddServerAuthCodeURL = new System.Windows.Forms.TextBox();
            this.btnManageAuthServersOK = new System.Windows.Forms.Button();
            this.grpManageAuthServersProtocolScopes = new System.Windows.Forms.GroupBox();
            this.txtAddServerMSGraphScopes = new System.Windows.Forms.TextBox();
            this.txtAddServerPOP3Scopes = new System.Windows.Forms.TextBox();
            this.txtAddServerIMAPScopes = new System.Windows.Forms.TextBox();
            this.lblManageAuthServersMSGraphScopes = new System.Windows.Forms.Label();
            this.lblManageAuthServersPOP3Scopes = new System.Windows.Forms.Label();
            this.lblManageAuthServersIMAPScopes = new System.Windows.Forms.Label();
            this.lblManageAuthServersServerName = new System.Windows.Forms.Label();
            this.btnManageAuthServersCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnManageAuthServersHelp = new System.Windows.Forms.Button();
            this.grpManageAuthServersEndPointURLs = new System.Windows.Forms.GroupBox();
            this.grpManageAuthServers = new System.Windows.Forms.GroupBox();
            this.btnManageAuthServersAdd = new System.Windows.Forms.Button();
            this.lblManageAuthServersSMTPScopes = new System.Windows.Forms.Label();
            this.txtAddServerSMTPScopes = new System.Windows.Forms.TextBox();
            this.grpManageAuthServersProtocolScopes.SuspendLayout();
            this.grpManageAuthServersEndPointURLs.SuspendLayout();
            this.grpManageAuthServers.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnManageAuthServersRemove
            // 
            resources.ApplyResources(this.btnManageAuthServersRemove, "btnManageAuthServersRemove");
            this.btnManageAuthServersRemove.Name = "btnManageAuthServersRemove";
            this.btnManageAuthServersRemove.UseVisualStyleBackColor = true;
            this.btnManageAuthServersRemove.Click += new System.EventHandler(this.btnManageAuthServersRemove_Click);
            // 
            // cboAddServersList
            // 
            this.cboAddServersList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAddServersList.FormattingEnabled = true;
            resources.ApplyResources(this.cboAddServersList, "cboAddServersList");
            this.cboAddServersList.Name = "cboAddServersList";
            this.cboAddServersList.SelectedIndexChanged += new System.EventHandler(this.cboAddServersList_SelectedIndexChanged);
            // 
            // lblManageAuthServersTokenURL
            // 
            resources.ApplyResources(this.lblManageAuthServersTokenURL, "lblManageAuthServersTokenURL");
            this.lblManageAuthServersTokenURL.Name = "lblManageAuthServersTokenURL";
            // 
            // lblManageAuthServersAuthCodeURL
            // 
            resources.ApplyResources(this.lblManageAuthServersAuthCodeURL, "lblManageAuthServersAuthCodeURL");
            this.lblManageAuthServersAuthCodeURL.Name = "lblManageAuthServersAuthCodeURL";
            // 
            // txtAddServerTokenUrl
            // 
            resources.ApplyResources(this.txtAddServerTokenUrl, "txtAddServerTokenUrl");
            this.txtAddServerTokenUrl.Name = "txtAddServerTokenUrl";
            // 
            // txtAddServerAuthCodeURL
            // 
            resources.ApplyResources(this.txtAddServerAuthCodeURL, "txtAddServerAuthCodeURL");
            this.txtAddServerAuthCodeURL.Name = "txtAddServerAuthCodeURL";
            // 
            // btnManageAuthServersOK
            // 
            resources.ApplyResources(this.btnManageAuthServersOK, "btnManageAuthServersOK");
            this.btnManageAuthServersOK.Name = "btnManageAuthServersOK";
            this.btnManageAuthServersOK.UseVisualStyleBackColor = true;
            this.btnManageAuthServersOK.Click += new System.EventHandler(this.btnManageAuthServersOK_Click);
            // 
            // grpManageAuthServersProtocolScopes
            // 
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.txtAddServerSMTPScopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.lblManageAuthServersSMTPScopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.txtAddServerMSGraphScopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.txtAddServerPOP3Scopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.txtAddServerIMAPScopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.lblManageAuthServersMSGraphScopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.lblManageAuthServersPOP3Scopes);
            this.grpManageAuthServersProtocolScopes.Controls.Add(this.lblManageAuthServersIMAPScopes);
            resources.ApplyResources(this.grpManageAuthServersProtocolScopes, "grpManageAuthServersProtocolScopes");
            this.grpManageAuthServersProtocolScopes.Name = "grpManageAuthServersProtocolScopes";
            this.grpManageAuthServersProtocolScopes.TabStop = false;
            // 
            // txtAddServerMSGraphScopes
            // 
            resources.ApplyResources(this.txtAddServerMSGraphScopes, "txtAddServerMSGraphScopes");
            this.txtAddServerMSGraphScopes.Name = "txtAddServerMSGraphScopes";
            // 
            // txtAddServerPOP3Scopes
            // 
            resources.ApplyResources(this.txtAddServerPOP3Scopes, "txtAddServerPOP3Scopes");
            this.txtAddServerPOP3Scopes.Name = "txtAddServerPOP3Scopes";
            // 
            // txtAddServerIMAPScopes
            // 
            resources.ApplyResources(this.txtAddServerIMAPScopes, "txtAddServerIMAPScopes");
            this.txtAddServerIMAPScopes.Name = "txtAddServerIMAPScopes";
            // 
            // lblManageAuthServersMSGraphScopes
            // 
            resources.ApplyResources(this.lblManageAuthServersMSGraphScopes, "lblManageAuthServersMSGraphScopes");
            this.lblManageAuthServersMSGraphScopes.Name = "lblManageAuthServersMSGraphScopes";
            // 
            // lblManageAuthServersPOP3Scopes
            // 
            resources.ApplyResources(this.lblManageAuthServersPOP3Scopes, "lblManageAuthServersPOP3Scopes");
            this.lblManageAuthServersPOP3Scopes.Name = "lblManageAuthServersPOP3Scopes";
            // 
            // lblManageAuthServersIMAPScopes
            // 
            resources.ApplyResources(this.lblManageAuthServersIMAPScopes, "lblManageAuthServersIMAPScopes");
            this.lblManageAuthServersIMAPScopes.Name = "lblManageAuthServersIMAPScopes";
            // 
            // lblManageAuthServersServerName
            // 
            resources.ApplyResources(this.lblManageAuthServersServerName, "lblManageAuthServersServerName");
            this.lblManageAuthServersServerName.Name = "lblManageAuthServersServerName";
            // 
            // btnManageAuthServersCancel
            // 
            this.btnManageAuthServersCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnManageAuthServersCancel, "btnManageAuthServersCancel");
            this.btnManageAuthServersCancel.Name = "btnManageAuthServersCancel";
            this.btnManageAuthServersCancel.UseVisualStyleBackColor = true;
            this.btnManageAuthServersCancel.Click += new System.EventHandler(this.btnManageAuthServersCancel_Click);
            // 
            // btnManageAuthServersHelp
            // 
            resources.ApplyResources(this.btnManageAuthServersHelp, "btnManageAuthServersHelp");
            this.btnManageAuthServersHelp.Name = "btnManageAuthServersHelp";
            this.btnManageAuthServersHelp.UseVisualStyleBackColor = true;
            this.btnManageAuthServersHelp.Click += new System.EventHandler(this.btnManageAuthServersHelp_Click);
            // 
            // grpManageAuthServersEndPointURLs
            // 
            this.grpManageAuthServersEndPointURLs.Controls.Add(this.lblManageAuthServersAuthCodeURL);
            this.grpManageAuthServersEndPointURLs.Controls.Add(this.txtAddServerAuthCodeURL);
            this.grpManageAuthServersEndPointURLs.Controls.Add(this.txtAddServerTokenUrl);
            this.grpManageAuthServersEndPointURLs.Controls.Add(this.lblManageAuthServersTokenURL);
            resources.ApplyResources(this.grpManageAuthServersEndPointURLs, "grpManageAuthServersEndPointURLs");
            this.grpManageAuthServersEndPointURLs.Name = "grpManageAuthServersEndPointURLs";
            this.grpManageAuthServersEndPointURLs.TabStop = false;
            // 
            // grpManageAuthServers
            // 
            this.grpManageAuthServers.Controls.Add(this.btnManageAuthServersAdd);
            this.grpManageAuthServers.Controls.Add(this.grpManageAuthServersProtocolScopes);
            this.grpManageAuthServers.Controls.Add(this.grpManageAuthServersEndPointURLs);
            this.grpManageAuthServers.Controls.Add(this.lblManageAuthServersServerName);
            this.grpManageAuthServers.Controls.Add(this.btnManageAuthServersRemove);
            this.grpManageAuthServers.Controls.Add(this.cboAddServersList);
            resources.ApplyResources(this.grpManageAuthServers, "grpManageAuthServers");
            this.grpManageAuthServers.Name = "grpManageAuthServers";
            this.grpManageAuthServers.TabStop = false;
            // 
            // btnManageAuthServersAdd
            // 
            resources.ApplyResources(this.btnManageAuthServersAdd, "btnManageAuthServersAdd");
            this.btnManageAuthServersAdd.Name = "btnManageAuthServersAdd";
            this.btnManageAuthServersAdd.UseVisualStyleBackColor = true;
            this.btnManageAuthServersAdd.Click += new System.EventHandler(this.btnManageAuthServersAdd_Click);
            // 
            // lblManageAuthServersSMTPScopes
            // 
            resources.ApplyResources(this.lblManageAuthServersSMTPScopes, "lblManageAuthServersSMTPScopes");
            this.lblManageAuthServersSMTPScopes.Name = "lblManageAuthServersSMTPScopes";
            // 
            // txtAddServerSMTPScopes
            // 
            resources.ApplyResources(this.txtAddServerSMTPScopes, "txtAddServerSMTPScopes");
            this.txtAddServerSMTPScopes.Name = "txtAddServerSMTPScopes";
            // 
            // frmManageAuthServers
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnManageAuthServersCancel;
            this.Controls.Add(this.grpManageAuthServers);
            this.Controls.Add(this.btnManageAuthServersHelp);
            this.Controls.Add(this.btnManageAuthServersOK);
            this.Controls.Add(this.btnManageAuthServersCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmManageAuthServers";
            this.ShowInTaskbar = false;
            this.grpManageAuthServersProtocolScopes.ResumeLayout(false);
            this.grpManageAuthServersProtocolScopes.PerformLayout();
            this.grpManageAuthServersEndPointURLs.ResumeLayout(false);
            this.grpManageAuthServersEndPointURLs.PerformLayout();
            this.grpManageAuthServers.ResumeLayout(false);
            this.grpManageAuthServers.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Button btnManageAuthServersRemove;

        /// <summary>
        /// The designer uses DropDownList style, so only servers already in the list can be
        /// selected and no free text can be typed.
        /// </summary>
        private ComboBox cboAddServersList;

        private Label lblManageAuthServersTokenURL;

        private Label lblManageAuthServersAuthCodeURL;

        private TextBox txtAddServerTokenUrl;

        private TextBox txtAddServerAuthCodeURL;

        private Button btnManageAuthServersOK;

        private GroupBox grpManageAuthServersProtocolScopes;
        /// <summary>
        /// The MS Graph box, together with the SMTP box declared further down, is enabled only
        /// while "MICROSOFT" is selected.
        /// </summary>
        private TextBox txtAddServerMSGraphScopes;
        private TextBox txtAddServerPOP3Scopes;
        private TextBox txtAddServerIMAPScopes;
        private Label lblManageAuthServersMSGraphScopes;
        private Label lblManageAuthServersPOP3Scopes;
        private Label lblManageAuthServersIMAPScopes;
        private Label lblManageAuthServersServerName;
        private Button btnManageAuthServersCancel;
        /// <summary>
        /// Container created in InitializeComponent that owns toolTip1; Dispose releases it.
        /// </summary>
        private IContainer components;
        private ToolTip toolTip1;
        private Button btnManageAuthServersHelp;
        private GroupBox grpManageAuthServersEndPointURLs;
        private GroupBox grpManageAuthServers;
        private Button btnManageAuthServersAdd;
        private Label lblManageAuthServersSMTPScopes;
        private TextBox txtAddServerSMTPScopes;
    }
}
