/*
 * Edits the outbound SMTP settings of one connection in a modal dialog. InitMe copies a
 * SmtpOutboundMailBox into the controls, GetConfig reads the controls back into a new
 * SmtpOutboundMailBox, and ValidateInput checks that snapshot before the test or OK uses it. The
 * test button sends the snapshot, with password or cached OAuth2 access token credentials, to the
 * web service at the connection's URL and shows the CommResult it returns. OAuth2 settings are
 * edited in a separate frmEditOAuthLogin dialog and written straight onto the shared _mailBox,
 * while OK copies the remaining edited values onto that same object and attaches it to the
 * connection. When OAuth2 is checked, the token cache decides whether the test button is enabled.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.tws;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using Galtarix.Common.DORVOLINLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// The caller's SmtpOutboundMailBox is edited in place rather than copied, so the caller sees
    /// the changes after OK; OAuth settings saved from the login dialog land on it at once, before
    /// OK, and stay there even if this dialog is then cancelled.
    /// </summary>
    public class frmEditSmtpOutbound : Form
    {
        private ConnectionConfig _connection = null;
        /// <summary>
        /// The same instance the caller passed in; GetConfig reads OAuth, proxy and unedited
        /// password values from it, and SaveOAuthConfig and the OK handler write into it.
        /// </summary>
        private SmtpOutboundMailBox _mailBox = null;
        private ConfigInfo _configuration;
        /// <summary>
        /// Recreated on every connection test and used only inside TestMailbox.
        /// </summary>
        private global::Galtarix.PRINOLOR.ImportConnector.Config.tws.tsl1Service _service = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnSmtpOutboundHelp;
        private System.Windows.Forms.CheckBox chkSmtpOutboundEnableOAuth2;
        private System.Windows.Forms.Button btnSmtpOutboundClose;
        private System.Windows.Forms.Button btnSmtpOutboundOK;
        private System.Windows.Forms.Button btnSmtpOutboundConfigureOAuth;
        private System.Windows.Forms.Label lblSmtpOutboundEnableOAuth2;
        private System.Windows.Forms.TextBox txtSmtpOutboundPassword;
        private System.Windows.Forms.Label lblSmtpOutboundPort;
        private System.Windows.Forms.TextBox txtSmtpOutboundPort;
        private System.Windows.Forms.ComboBox cboSmtpOutboundSSL;
        private System.Windows.Forms.Label lblSmtpOutboundUserName;
        private System.Windows.Forms.Label lblSmtpOutboundPassword;
        private System.Windows.Forms.TextBox txtSmtpOutboundUserName;
        private System.Windows.Forms.Label lblSmtpOutboundSSL;
        private System.Windows.Forms.Button btnTestSmtpOutboundConnection;
        private System.Windows.Forms.Label lblSmtpOutboundHostName;
        private System.Windows.Forms.TextBox txtSmtpOutboundHostName;
        private System.Windows.Forms.GroupBox grpSmtpOutbound;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkOverrideMCSmtpOutboundConfig;
        private Logger _logger = Logger.GetLoggerInstance(typeof(frmEditDestMapping));
        #region CTOR
        /// <summary>
        /// A frmEditSmtpOutbound class's constructor
        /// </summary>
        /// <param name="configuration">The global parameters for the connector</param>
        /// <param name="connection">The connection parameters</param>
        /// <param name="mailBox">The parameters used to access the SMTP outbound mail server</param>
        public frmEditSmtpOutbound(ConfigInfo configuration, ConnectionConfig connection, SmtpOutboundMailBox mailBox)
        {
            // InitializeComponent must run before InitMe, because InitMe and LocalizeForm write to
            // the controls it creates.
            this.InitializeComponent();
            // The icon from Resources is applied only when the brand is not PRINOLOR.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                this.Icon = Resources.Icon;
            }

            InitMe(configuration, connection, mailBox);
        }
        #endregion

        #region Protected Functions
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip created in InitializeComponent, so disposing it releases
            // the tooltip with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Private Functions
        /// <summary>
        /// Function to validate the current access token
        /// </summary>
        private void ValidateCurrentAccessToken()
        {
            // The cache key is built from user name, client id and protocol name, so changing any
            // of the three points the lookup at a different cache entry.
            Tuple<OAuth2TokenInfo, string> cachedTokenInfo = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(_mailBox.UserName, _mailBox.ClientId, _mailBox.Protocol.ToString()));
            // With no cache entry at all the test button is disabled, since an OAuth2 test has no
            // token to send.
            if (cachedTokenInfo == null)
            {
                _logger.Info(string.Format("No existing cached token entries found for the user '{0}'", _mailBox.UserName));
                btnTestSmtpOutboundConnection.Enabled = false;
                return;
            }

            // When an entry exists but its token info is null, neither branch runs and the test
            // button keeps whatever state it already had.
            if (cachedTokenInfo.Item1 != null)
            {
                // The token's expiry time is checked with 0 passed as the second argument; the
                // button is enabled only when the check passes.
                if (OAuth2TokenManager.ValidateTokenExpiration(cachedTokenInfo.Item1.ExpiresOn, 0))
                {
                    _logger.Info(string.Format("Existing access token is alive and can be used for the user '{0}'", _mailBox.UserName));
                    btnTestSmtpOutboundConnection.Enabled = true;
                }
                else
                {
                    _logger.Info(string.Format("Existing access token already expired for the user '{0}'", _mailBox.UserName));
                    btnTestSmtpOutboundConnection.Enabled = false;
                }
            }
        }

        /// <summary>
        ///  Initializes the dialog
        /// </summary>
        /// <param name="configuration">The global parameters for the connector</param>
        /// <param name="connection">The connection parameters</param>
        /// <param name="mailBox">The parameters used to access the SMTP outbound mail server</param>
        private void InitMe(ConfigInfo configuration, ConnectionConfig connection, SmtpOutboundMailBox mailBox)
        {
            // Localization runs first so labels, buttons and tooltips have their texts before any
            // values are loaded.
            this.LocalizeForm();
            this._configuration = configuration;
            this._connection = connection;
            this._mailBox = mailBox;
            this.chkOverrideMCSmtpOutboundConfig.Checked = this._mailBox.OverrideSmtpOutboundMCConfig;
            // The CheckedChanged handler keeps the group in step later; this line covers the load
            // case, where setting Checked to its current value raises no event.
            this.grpSmtpOutbound.Enabled = this.chkOverrideMCSmtpOutboundConfig.Checked;

            // Each ComboItem key is the eSmtpOutboundSSL name, which GetConfig parses back with
            // Enum.Parse, so the keys must stay equal to the enum names.
            cboSmtpOutboundSSL.Items.Clear();
            cboSmtpOutboundSSL.Items.Add(new ComboItem(SmtpOutboundMailBox.eSmtpOutboundSSL.ALWAYS.ToString(), Resources.cboSmtpOutboundSSLOptionAlways));
            cboSmtpOutboundSSL.Items.Add(new ComboItem(SmtpOutboundMailBox.eSmtpOutboundSSL.NEVER.ToString(), Resources.cboSmtpOutboundSSLOptionNever));
            cboSmtpOutboundSSL.Items.Add(new ComboItem(SmtpOutboundMailBox.eSmtpOutboundSSL.ONREQUEST.ToString(), Resources.cboSmtpOutboundSSLOptionOnRequest));
            // A default selection using a Pop3MailBox key; if no item key equals it,
            // SelectComboValue leaves the selection unchanged, and the call further down then
            // selects the stored SSL value.
            SelectComboValue(cboSmtpOutboundSSL, Pop3MailBox.eUseSSL.YES.ToString());


            // Setting Checked from false to true raises
            // chkSmtpOutboundEnableOAuth2_CheckedChanged, which disables the password box and
            // checks the token cache; leaving it false raises nothing.
            this.chkSmtpOutboundEnableOAuth2.Checked = this.btnSmtpOutboundConfigureOAuth.Enabled = this._mailBox.EnableOAuth2;
            this.txtSmtpOutboundHostName.Text = this._mailBox.Host;
            this.txtSmtpOutboundPort.Text = Convert.ToString(this._mailBox.Port);
            this.SelectComboValue(this.cboSmtpOutboundSSL, this._mailBox.SSL.ToString());
            this.txtSmtpOutboundUserName.Text = this._mailBox.UserName;
            // The stored password is placed in the box in plain text; because it is set in code,
            // Modified stays false until the user types, which GetConfig relies on to keep the
            // stored value.
            this.txtSmtpOutboundPassword.Text = this._mailBox.GetPassword().ToStringAndClear();
            // The token check is repeated here because the CheckedChanged handler only runs when
            // the value actually changes.
            if (_mailBox.EnableOAuth2)
            {
                ValidateCurrentAccessToken();
            }
            else
            {
                btnTestSmtpOutboundConnection.Enabled = true;
            }
        }

        /// <summary>
        /// Applies localized text to the form's display controls
        /// </summary>
        private void LocalizeForm()
        {
            this.chkOverrideMCSmtpOutboundConfig.Text = Resources.chkOverrideMCConfig;
            this.lblSmtpOutboundEnableOAuth2.Text = Resources.lblSmtpOutboundEnableOAuth2;
            this.btnSmtpOutboundConfigureOAuth.Text = Resources.btnSmtpOutboundConfigureOAuth;

            this.lblSmtpOutboundHostName.Text = Resources.lblSmtpOutboundHostName;
            this.lblSmtpOutboundPort.Text = Resources.lblSmtpOutboundPort;
            this.lblSmtpOutboundSSL.Text = Resources.lblSmtpOutboundSSL;
            this.lblSmtpOutboundUserName.Text = Resources.lblSmtpOutboundUserName;
            this.lblSmtpOutboundPassword.Text = Resources.lblSmtpOutboundPassword;
            this.btnTestSmtpOutboundConnection.Text = Resources.btnTestSmtpOutboundConnection;
            this.btnSmtpOutboundOK.Text = Resources.btnSmtpOutboundOK;
            this.btnSmtpOutboundClose.Text = Resources.btnSmtpOutboundClose;
            this.btnSmtpOutboundHelp.Text = Resources.btnSmtpOutboundHelp;


            toolTip1.SetToolTip(this.chkOverrideMCSmtpOutboundConfig, Resources.Hint_chkOverrideMCConfig);
            toolTip1.SetToolTip(this.chkSmtpOutboundEnableOAuth2, Resources.Hint_chkPop3EnableOAuth2);
            toolTip1.SetToolTip(this.btnSmtpOutboundConfigureOAuth, Resources.Hint_btnSmtpOutboundConfigureOAuth);

            toolTip1.SetToolTip(this.txtSmtpOutboundHostName, Resources.Hint_txtSmtpOutboundHostName);
            toolTip1.SetToolTip(this.txtSmtpOutboundPort, Resources.Hint_txtSmtpOutboundPort);
            toolTip1.SetToolTip(this.cboSmtpOutboundSSL, Resources.Hint_cboSmtpOutboundSSL);
            toolTip1.SetToolTip(this.txtSmtpOutboundUserName, Resources.Hint_txtSmtpOutboundUserName);
            toolTip1.SetToolTip(this.txtSmtpOutboundPassword, Resources.Hint_txtSmtpOutboundPassword);
            toolTip1.SetToolTip(this.btnTestSmtpOutboundConnection, Resources.Hint_btnTestSmtpOutboundConnection);
            toolTip1.SetToolTip(this.btnSmtpOutboundOK, Resources.Hint_btnSmtpOutboundOK);
            toolTip1.SetToolTip(this.btnSmtpOutboundClose, Resources.Hint_btnSmtpOutboundClose);
            toolTip1.SetToolTip(this.btnSmtpOutboundHelp, Resources.Hint_btnSmtpOutboundHelp);
        }

        /// <summary>
        /// Function to check if the passward contains xml entities
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool PwdContainsXmlEntities(string password)
        {
            // Scans for the five XML special characters and stops at the first hit; an empty
            // string returns false. For "ab&c" the loop stops at index 2 and returns true.
            bool result = false;
            for (int i = 0; i <= password.Length - 1; i++)
            {
                if (password[i] == '<' || password[i] == '>' || password[i] == '&' || password[i] == '"' || password[i] == '\'')
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// function to replace the xml entity by its combination
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private static string ReplaceXmlEntity(string password)
        {
            // Null or empty input is returned unchanged, so Regex.Replace is never given a null
            // input.
            if (string.IsNullOrEmpty(password)) { return password; }

            // Each of the five XML special characters maps to its predefined XML entity reference.
            Dictionary<string, string> xmlEntityReplacements = new Dictionary<string, string>
            {
                { "&","&amp;"}, {"'","&apos;"}, {"<","&lt;"}, {">","&gt;"}, {"\"","&quot;"}
            };

            // Replace password by replacements
            return Regex.Replace(password, string.Join("|", xmlEntityReplacements.Keys.Select(k => k.ToString()).ToArray()), m => xmlEntityReplacements[m.Value]);
        }

        /// <summary>
        /// Retrieves parameter values and creates a SmtpOutboundMailBox object
        /// containing the form's parameters.
        /// </summary>
        /// <returns>A SmtpOutboundMailBox object containing the form's parameter values</returns>
        private SmtpOutboundMailBox GetConfig()
        {
            // Builds a fresh object on every call and never changes _mailBox, so the test and OK
            // both work from the values currently on screen.
            SmtpOutboundMailBox config = new SmtpOutboundMailBox();
            try
            {
                config.OverrideSmtpOutboundMCConfig = this.chkOverrideMCSmtpOutboundConfig.Checked;
                config.Host = txtSmtpOutboundHostName.Text;
                int port = 0;
                // A port that does not parse leaves 0: "" or "25a" give 0, which ValidateInput
                // rejects when the override is checked; "70000" parses but fails the range check
                // there.
                int.TryParse(txtSmtpOutboundPort.Text, out port);
                config.Port = port;

                config.UserName = txtSmtpOutboundUserName.Text;

                // Modified becomes true only after a user edit. An edited password is escaped
                // before SetPassword when it holds XML special characters, so typing "p<1" stores
                // "p&lt;1".
                if (this.txtSmtpOutboundPassword.Modified)
                {
                    string pwd = this.txtSmtpOutboundPassword.Text;
                    string Finalpwd = pwd;
                    if (this.PwdContainsXmlEntities(pwd))
                    {
                        Finalpwd = ReplaceXmlEntity(pwd);
                    }

                    config.SetPassword(Finalpwd);
                }
                else
                {
                    // An unedited password keeps the stored Password value as it is, so it is not
                    // escaped a second time.
                    config.Password = _mailBox.Password;
                }
                // The SSL value is parsed from the selected item's key; with nothing selected the
                // key is empty, Enum.Parse throws, and the catch below returns the config with
                // every later field left at its default.
                config.SSL = (SmtpOutboundMailBox.eSmtpOutboundSSL)Enum.Parse(typeof(SmtpOutboundMailBox.eSmtpOutboundSSL), this.GetComboValue(this.cboSmtpOutboundSSL.SelectedItem));
                config.Protocol = Pop3MailBox.eProtocol.SMTPOUTBOUND;

                // OAuth and proxy values are not on this form, so they are taken from _mailBox,
                // which SaveOAuthConfig keeps current. GrantType is set to AUTHORIZATION_CODE
                // whatever _mailBox.GrantType holds.
                config.AuthorizationServer = _mailBox.AuthorizationServer;
                config.GrantType = frmEditOAuthLogin.GrantType.AUTHORIZATION_CODE;
                config.TenantId = _mailBox.TenantId;
                config.ClientId = _mailBox.ClientId;
                config.ClientSecret = _mailBox.ClientSecret;
                config.AuthenticationMode = _mailBox.AuthenticationMode;
                config.Thumbprint = _mailBox.Thumbprint;
                config.RedirectUri = _mailBox.RedirectUri;
                config.AuthCodeUrl = _mailBox.AuthCodeUrl;
                config.TokenUrl = _mailBox.TokenUrl;
                config.Scopes = _mailBox.Scopes;
                config.ProxyServerAddress = _mailBox.ProxyServerAddress;
                config.ProxyUserName = _mailBox.ProxyUserName;
                config.ProxyPassword = _mailBox.ProxyPassword;
                config.EnableOAuth2 = this.chkSmtpOutboundEnableOAuth2.Checked;
            }
            catch (Exception ex)
            {
                // Any failure is logged with the user name and the partly filled config is still
                // returned, so callers rely on ValidateInput afterwards.
                _logger.Error(string.Format("Exception occured inside frmEditSmtpOutbound,s GetConfig. Exception raised is {0} for the user '{1}'", ex.ToString(), _mailBox.UserName));
            }
            return config;
        }

        /// <summary>
        /// Returns the key of the selected combobox item.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <returns>
        /// Returns the key of the selected combobox item, or an empty string if nothing is selected.
        /// </returns>
        protected string GetComboValue(object selectedItem)
        {
            // A null selection yields an empty string; an item that is not a ComboItem makes the
            // cast throw InvalidCastException.
            if (selectedItem == null) {return string.Empty;}
            return ((ComboItem)selectedItem).Key;                     
        }

        /// <summary>
        /// Finds the item in the combobox and selects it - based on the key and not the value. 
        /// </summary>
        /// <param name="cbo">The ComboBox</param>
        /// <param name="key">The key of the the combobox item to select</param>
        protected void SelectComboValue(ComboBox cbo, string key)
        {
            // foreach casts every item to ComboItem; keys are compared with case-sensitive string
            // equality, the first match is selected, and no match leaves SelectedItem unchanged.
            foreach (ComboItem item in cbo.Items)
            {
                if (item.Key == key)
                {
                    cbo.SelectedItem = item;
                    return;
                }
            }
        }
        #endregion

        #region Control Events
        private void chkOverrideMCConfig_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking disables the whole settings group, so its values are kept but cannot be
            // edited, and ValidateInput then skips its checks.
            this.grpSmtpOutbound.Enabled = this.chkOverrideMCSmtpOutboundConfig.Checked;
        }

        /// <summary>
        ///  Event for Enable OAuth checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSmtpOutboundEnableOAuth2_CheckedChanged(object sender, EventArgs e)
        {
            // Together with the assignment two lines down, the net effect is that the password box
            // is enabled only while OAuth2 is unchecked.
            txtSmtpOutboundPassword.Enabled = true;
            this.btnSmtpOutboundConfigureOAuth.Enabled = chkSmtpOutboundEnableOAuth2.Checked;
            this.txtSmtpOutboundPassword.Enabled = (chkSmtpOutboundEnableOAuth2.Checked == true) ? false : true;
            // With OAuth2 on, the token cache decides the test button's state; with it off, the
            // button is enabled, since password authentication needs no cached token.
            if (chkSmtpOutboundEnableOAuth2.Checked)
            {
                ValidateCurrentAccessToken();
            }
            else
            {
                btnTestSmtpOutboundConnection.Enabled = true;
            }
        }

        /// <summary>
        /// Event to test the connection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTestSmtpOutboundConnection_Click(object sender, EventArgs e)
        {
            TestMailbox();
        }

        /// <summary>
        /// Function to test the mailbox
        /// </summary>
        private void TestMailbox()
        {
            // Tests the values on screen rather than the saved _mailBox, after the same validation
            // OK applies; invalid input stops here and sends nothing.
            SmtpOutboundMailBox mailBox = GetConfig();
            if (!ValidateInput(mailBox))
                return;

            TestSmtpConnection args = new TestSmtpConnection();
            args.SmtpOut = new TestSmtpConnectionSmtpOut();
            // Under XmlSerializer's Specified pattern, EnableOAuth2 is written only when
            // EnableOAuth2Specified is true, so the flag goes out even when it is false.
            args.SmtpOut.EnableOAuth2Specified = true;
            args.SmtpOut.EnableOAuth2 = mailBox.EnableOAuth2;
            args.SmtpOut.SMTPHost = mailBox.Host;
            args.SmtpOut.TcpPort = mailBox.Port;
            // Case-sensitive parse by name, so the names of TestSmtpConnectionSmtpOutSslActive
            // must match those of eSmtpOutboundSSL; this runs before the try block, so a mismatch
            // is not caught below.
            args.SmtpOut.SslActive = (TestSmtpConnectionSmtpOutSslActive)Enum.Parse(typeof(TestSmtpConnectionSmtpOutSslActive), mailBox.SSL.ToString(), false);
            args.SmtpOut.credentials = new TestSmtpConnectionSmtpOutCredentials();

            // The OAuth2 path sends the cached access token instead of the password; when no token
            // is cached, credentials.Value stays unset and the request is still sent.
            if (mailBox.EnableOAuth2)
            {
                Tuple<OAuth2TokenInfo, string> cachedTokenInfo = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(mailBox.UserName, mailBox.ClientId, mailBox.Protocol.ToString()));
                if (cachedTokenInfo != null && cachedTokenInfo.Item1 != null)
                {
                    // The strings in the returned element's Text array are joined in order, with
                    // no separator, into the one credentials value.
                    var credentialsElement = InternalLicense.GetAlbinLicenseElement("1", mailBox.UserName, new GaltarixSecureString(cachedTokenInfo.Item1.AccessToken));
                    string[] credential_value = credentialsElement.Text;
                    StringBuilder credentialVals = new StringBuilder();
                    foreach (string cred in credential_value)
                        credentialVals.Append(cred);

                    args.SmtpOut.credentials.Value = credentialVals.ToString();
                }
            }
            else
            {
                // The password path feeds the stored password from GetPassword into the same
                // credentials element.
                var credentialsElement = InternalLicense.GetAlbinLicenseElement("1", mailBox.UserName, mailBox.GetPassword());
                string[] credential_value = credentialsElement.Text;
                StringBuilder credentialVals1 = new StringBuilder();
                foreach (string cred in credential_value)
                    credentialVals1.Append(cred);
                args.SmtpOut.credentials.Value = credentialVals1.ToString();
            }

            try
            {
                // A new service proxy is created for every test, pointed at the connection's URL
                // and given credentials built from the connection's server user and password.
                _service = new tsl1Service();

                _service.Url = this._connection.TwsUrl;
                _service.credentials = InternalLicense.GetTwsLicenselement("TestSmtpConnection", _connection.GetServerUser(), _connection.GetServerPassword());

                // Only the first element of the response's Any array is read; its inner XML is
                // deserialized into a CommResult.
                XmlReader reader = XmlReader.Create(new StringReader(_service.TestSmtpConnection(args).Any[0].InnerXml));
                XmlSerializer serializer = new XmlSerializer(typeof(CommResult));
                CommResult result = (CommResult)serializer.Deserialize(reader);

                // Only an ErrorCategory of exactly "OK" counts as success; anything else shows the
                // Diagnostics text in an error box.
                if (result.ErrorCategory == "OK")
                {
                    MessageBox.Show(string.Format("Test Connection is successful."), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(string.Format("Test Connection failed with error: {0}", result.Diagnostics), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                string msgStr = "Test Connection failed with error:";
                // The cursor is reset before the error dialog opens; the return still runs the
                // finally block, which resets it again.
                Cursor = Cursors.Arrow;
                ErrorDialog.Show(msgStr, ex, _logger);
                return;
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Event to call when OK button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSmtpOutboundOK_Click(object sender, EventArgs e)
        {
            // The same GetConfig snapshot and ValidateInput check as the test; failing validation
            // keeps the dialog open with _mailBox untouched.
            SmtpOutboundMailBox mailBox = GetConfig();

            // validate the form rules
            if (!ValidateInput(mailBox))
                return;

            _mailBox.PollCycle = 0;  // This is zero, because this information comes from and is based on the import agent's settings.
            // The display name is always cleared when saving from this dialog.
            _mailBox.DisplayName = string.Empty;
            _mailBox.Host = mailBox.Host;
            _mailBox.Port = mailBox.Port;
            _mailBox.UserName = mailBox.UserName;
            // The password is copied in its stored form; when unedited, it is the same value
            // GetConfig took from _mailBox.
            _mailBox.Password = mailBox.Password;
            _mailBox.SSL = mailBox.SSL;
            _mailBox.Protocol = Pop3MailBox.eProtocol.SMTPOUTBOUND;
            // AuthorizationServer, GrantType, AuthenticationMode and Thumbprint are not copied
            // here, because SaveOAuthConfig already wrote them onto _mailBox.
            _mailBox.ClientId = mailBox.ClientId;
            _mailBox.TenantId = mailBox.TenantId;
            _mailBox.ClientSecret = mailBox.ClientSecret;
            _mailBox.EnableOAuth2 = mailBox.EnableOAuth2;
            _mailBox.RedirectUri = mailBox.RedirectUri;
            _mailBox.AuthCodeUrl = mailBox.AuthCodeUrl;
            _mailBox.TokenUrl = mailBox.TokenUrl;
            _mailBox.Scopes = mailBox.Scopes;
            _mailBox.ProxyServerAddress = mailBox.ProxyServerAddress;
            _mailBox.ProxyUserName = mailBox.ProxyUserName;
            _mailBox.ProxyPassword = mailBox.ProxyPassword;
            _mailBox.OverrideSmtpOutboundMCConfig = mailBox.OverrideSmtpOutboundMCConfig;
            // The connection is given the same edited instance, not a copy.
            _connection.SmtpOutboundMailbox = _mailBox;
            // Setting DialogResult to OK lets the caller of ShowDialog tell a save from a cancel;
            // Close then ends the dialog.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Close button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSmtpOutboundClose_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes the dialog; the button's own
            // DialogResult and the form's CancelButton make Esc end up here too.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handles the click event of the cmdHelp button
        /// </summary>
        /// <param name="sender">Object causing the click event</param>
        /// <param name="e">Arguments related to the sending object</param>
        private void btnSmtpOutboundHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Function to show the help
        /// </summary>
        private void ShowHelp()
        {
            // The AEFI brand opens a page under its web help path; every other brand calls
            // HtmlHelp with the brand's help path and two fixed numeric arguments.
            if (BrandProviderRegistry.Instance() is AEFIBrandProvider)
            {
                WebHelp.Instance.ShowHelp(string.Format("{0}\\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(), "Connections\\", "c_pop3mailboxsettingswindow.html"));
            }
            else
            {
                ConfigInfo.HtmlHelp(this.Handle, BrandProviderRegistry.Instance().GetHelpPath(), 15, 6);
            }
        }

        /// <summary>
        /// Save the configuration parameters displayed on frmEditOAuthLogin window to connector's configuration screen defaults
        /// </summary>
        /// <param name="frmOAuthLogin"></param>
        private void SaveOAuthConfig(frmEditOAuthLogin frmOAuthLogin)
        {
            // Values are written straight onto the shared _mailBox, so they take effect on the
            // caller's object immediately, not only on OK; the proxy password goes through
            // SetProxyPassword.
            _mailBox.AuthorizationServer = frmOAuthLogin._AuthorizationServer;
            _mailBox.GrantType = frmOAuthLogin._GrantType;
            _mailBox.TenantId = frmOAuthLogin._TenantId;
            _mailBox.ClientId = frmOAuthLogin._ClientId;
            _mailBox.RedirectUri = frmOAuthLogin._RedirectUri;
            _mailBox.AuthCodeUrl = frmOAuthLogin._AuthCodeUrl;
            _mailBox.TokenUrl = frmOAuthLogin._TokenUrl;
            _mailBox.Scopes = frmOAuthLogin._Scopes;
            _mailBox.ProxyServerAddress = frmOAuthLogin._ProxyServerAddress;
            _mailBox.ProxyUserName = frmOAuthLogin._ProxyUserName;
            _mailBox.SetProxyPassword(frmOAuthLogin._ProxyPassword);
            _mailBox.AuthenticationMode = frmOAuthLogin._AuthenticationMode;

            //Client Authentication using client secret or certificate
            SaveAuthenticationModeParams(frmOAuthLogin);
        }

        /// <summary>
        /// Keeps only the credential of the chosen mode: CLIENT_SECRET keeps the secret and clears
        /// the thumbprint, CERTIFICATE_BASED keeps the thumbprint and clears the secret, and any
        /// other mode clears both.
        /// </summary>
        private void SaveAuthenticationModeParams(frmEditOAuthLogin frmOAuthLogin)
        {
            if (frmOAuthLogin._AuthenticationMode == frmEditOAuthLogin.AuthenticationMode.CLIENT_SECRET)
            {
                _mailBox.SetClientSecret(frmOAuthLogin._ClientSecret);
            }
            else
            {
                _mailBox.ClientSecret = String.Empty;
            }

            if (frmOAuthLogin._AuthenticationMode == frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED)
            {
                _mailBox.Thumbprint = frmOAuthLogin._Thumbprint;
            }
            else
            {
                _mailBox.Thumbprint = String.Empty;
            }
        }

        /// <summary>
        /// function to call when configure oauth tokens is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSmtpOutboundConfigureOAuth_Click(object sender, EventArgs e)
        {
            // The trimmed user name from the text box is used both for the login dialog and for
            // the cache key; an empty or whitespace-only name blocks the OAuth setup and focuses
            // the field.
            String redactedUserName = txtSmtpOutboundUserName.Text.Trim();
            if (string.IsNullOrEmpty(txtSmtpOutboundUserName.Text.Trim()))
            {
                MessageBox.Show(Resources.MessageSMTPUserNameEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                txtSmtpOutboundUserName.Focus();
                return;
            }

            // The login dialog is seeded with the current _mailBox values, with the client secret
            // and proxy password retrieved in plain form for its fields.
            frmEditOAuthLogin frmOAuthLogin = new frmEditOAuthLogin(_mailBox.AuthorizationServer, frmEditOAuthLogin.GrantType.AUTHORIZATION_CODE, Pop3MailBox.eProtocol.SMTPOUTBOUND, redactedUserName);
            frmOAuthLogin.SetConfiguredImportConnectorParams(_mailBox.TenantId, _mailBox.ClientId, _mailBox.GetClientSecret().ToStringAndClear(), _mailBox.RedirectUri, _mailBox.AuthCodeUrl, _mailBox.TokenUrl, _mailBox.Scopes, _mailBox.AuthenticationMode, _mailBox.Thumbprint, _mailBox.ProxyServerAddress, _mailBox.ProxyUserName, _mailBox.GetProxyPassword().ToStringAndClear());
            System.Windows.Forms.DialogResult loginResult = frmOAuthLogin.ShowDialog(this);
            // The dialog is disposed before SaveOAuthConfig reads its underscore-prefixed members.
            frmOAuthLogin.Dispose();
            // Only an OK result saves; cancelling the login dialog leaves _mailBox and the test
            // button as they were.
            if (System.Windows.Forms.DialogResult.OK == loginResult)
            {
                //Save the configuration parameters displayed on frmEditOAuthLogin window to connector's configuration screen defaults
                SaveOAuthConfig(frmOAuthLogin);
                // The key uses the trimmed text-box user name, not _mailBox.UserName, so a name
                // typed but not yet saved still finds the token the login dialog just cached.
                Tuple<OAuth2TokenInfo, string> cachedTokenInfos = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(redactedUserName, _mailBox.ClientId, Pop3MailBox.eProtocol.SMTPOUTBOUND.ToString()));
                // The button is set from the expiry check here, and the checks below set the same
                // state again while logging which case applied.
                if (cachedTokenInfos != null && cachedTokenInfos.Item1 != null)
                {
                    btnTestSmtpOutboundConnection.Enabled = OAuth2TokenManager.ValidateTokenExpiration(cachedTokenInfos.Item1.ExpiresOn, 0);
                }

                // With no cache entry after login, the test stays disabled and the method ends.
                if (cachedTokenInfos == null)
                {
                    _logger.Info(string.Format("GetCachedTokenInfo, no existing cached token entries found for the user '{0}'", _mailBox.UserName));
                    btnTestSmtpOutboundConnection.Enabled = false;
                    return;
                }

                if (cachedTokenInfos.Item1 != null)
                {
                    if (OAuth2TokenManager.ValidateTokenExpiration(cachedTokenInfos.Item1.ExpiresOn, 0))
                    {
                        _logger.Info(string.Format("Existing access token is alive and can be used for the user '{0}'", _mailBox.UserName));
                        btnTestSmtpOutboundConnection.Enabled = true;
                    }
                    else
                    {
                        _logger.Info(string.Format("Existing access token already expired for the user '{0}'", _mailBox.UserName));
                        btnTestSmtpOutboundConnection.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Validates raw input from user
        /// </summary>
        /// <returns>true if input is valid, false otherwise</returns>
        private bool ValidateInput(SmtpOutboundMailBox mailBox)
        {
            // Checks run only when the override is checked; otherwise any values pass. A
            // whitespace-only host passes the empty check, and ports must lie in 1..65535, so 0
            // and 65536 are rejected with the failing field focused.
            if (chkOverrideMCSmtpOutboundConfig.Checked)
            {
                // host name validation
                if (string.IsNullOrEmpty(mailBox.Host))
                {
                    MessageBox.Show(Resources.MessageSMTPHostEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.txtSmtpOutboundHostName.Focus();
                    return false;
                }

                // Port validation
                if (mailBox.Port <= 0 || mailBox.Port > 65535)
                {
                    MessageBox.Show(Resources.MessageSMTPInvalidPort, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.txtSmtpOutboundPort.Focus();
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditSmtpOutbound));
            this.btnSmtpOutboundHelp = new System.Windows.Forms.Button();
            this.chkSmtpOutboundEnableOAuth2 = new System.Windows.Forms.CheckBox();
            this.btnSmtpOutboundClose = new System.Windows.Forms.Button();
            this.btnSmtpOutboundOK = new System.Windows.Forms.Button();
            this.btnSmtpOutboundConfigureOAuth = new System.Windows.Forms.Button();
            this.lblSmtpOutboundEnableOAuth2 = new System.Windows.Forms.Label();
            this.txtSmtpOutboundPassword = new System.Windows.Forms.TextBox();
            this.lblSmtpOutboundPort = new System.Windows.Forms.Label();
            this.txtSmtpOutboundPort = new System.Windows.Forms.TextBox();
            this.cboSmtpOutboundSSL = new System.Windows.Forms.ComboBox();
            this.lblSmtpOutboundUserName = new System.Windows.Forms.Label();
            this.lblSmtpOutboundPassword = new System.Windows.Forms.Label();
            this.txtSmtpOutboundUserName = new System.Windows.Forms.TextBox();
            this.lblSmtpOutboundSSL = new System.Windows.Forms.Label();
            this.btnTestSmtpOutboundConnection = new System.Windows.Forms.Button();
            this.lblSmtpOutboundHostName = new System.Windows.Forms.Label();
            this.txtSmtpOutboundHostName = new System.Windows.Forms.TextBox();
            this.grpSmtpOutbound = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkOverrideMCSmtpOutboundConfig = new System.Windows.Forms.CheckBox();
            this.grpSmtpOutbound.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSmtpOutboundHelp
            // 
            resources.ApplyResources(this.btnSmtpOutboundHelp, "btnSmtpOutboundHelp");
            this.btnSmtpOutboundHelp.Name = "btnSmtpOutboundHelp";
            this.btnSmtpOutboundHelp.UseVisualStyleBackColor = true;
            this.btnSmtpOutboundHelp.Click += new System.EventHandler(this.btnSmtpOutboundHelp_Click);
            // 
            // chkSmtpOutboundEnableOAuth2
            // 
            resources.ApplyResources(this.chkSmtpOutboundEnableOAuth2, "chkSmtpOutboundEnableOAuth2");
            this.chkSmtpOutboundEnableOAuth2.Name = "chkSmtpOutboundEnableOAuth2";
            this.chkSmtpOutboundEnableOAuth2.UseVisualStyleBackColor = true;
            this.chkSmtpOutboundEnableOAuth2.CheckedChanged += new System.EventHandler(this.chkSmtpOutboundEnableOAuth2_CheckedChanged);
            // 
            // btnSmtpOutboundClose
            // 
            this.btnSmtpOutboundClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnSmtpOutboundClose, "btnSmtpOutboundClose");
            this.btnSmtpOutboundClose.Name = "btnSmtpOutboundClose";
            this.btnSmtpOutboundClose.UseVisualStyleBackColor = true;
            this.btnSmtpOutboundClose.Click += new System.EventHandler(this.btnSmtpOutboundClose_Click);
            // 
            // btnSmtpOutboundOK
            // 
            resources.ApplyResources(this.btnSmtpOutboundOK, "btnSmtpOutboundOK");
            this.btnSmtpOutboundOK.Name = "btnSmtpOutboundOK";
            this.btnSmtpOutboundOK.UseVisualStyleBackColor = true;
            this.btnSmtpOutboundOK.Click += new System.EventHandler(this.btnSmtpOutboundOK_Click);
            // 
            // btnSmtpOutboundConfigureOAuth
            // 
            this.btnSmtpOutboundConfigureOAuth.FlatAppearance.BorderSize = 20;
            resources.ApplyResources(this.btnSmtpOutboundConfigureOAuth, "btnSmtpOutboundConfigureOAuth");
            this.btnSmtpOutboundConfigureOAuth.Name = "btnSmtpOutboundConfigureOAuth";
            this.btnSmtpOutboundConfigureOAuth.UseVisualStyleBackColor = true;
            this.btnSmtpOutboundConfigureOAuth.Click += new System.EventHandler(this.btnSmtpOutboundConfigureOAuth_Click);
            // 
            // lblSmtpOutboundEnableOAuth2
            // 
            resources.ApplyResources(this.lblSmtpOutboundEnableOAuth2, "lblSmtpOutboundEnableOAuth2");
            this.lblSmtpOutboundEnableOAuth2.Name = "lblSmtpOutboundEnableOAuth2";
            // 
            // txtSmtpOutboundPassword
            // 
            resources.ApplyResources(this.txtSmtpOutboundPassword, "txtSmtpOutboundPassword");
            this.txtSmtpOutboundPassword.Name = "txtSmtpOutboundPassword";
            // 
            // lblSmtpOutboundPort
            // 
            resources.ApplyResources(this.lblSmtpOutboundPort, "lblSmtpOutboundPort");
            this.lblSmtpOutboundPort.Name = "lblSmtpOutboundPort";
            // 
            // txtSmtpOutboundPort
            // 
            resources.ApplyResources(this.txtSmtpOutboundPort, "txtSmtpOutboundPort");
            this.txtSmtpOutboundPort.Name = "txtSmtpOutboundPort";
            // 
            // cboSmtpOutboundSSL
            // 
            this.cboSmtpOutboundSSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSmtpOutboundSSL.FormattingEnabled = true;
            resources.ApplyResources(this.cboSmtpOutboundSSL, "cboSmtpOutboundSSL");
            this.cboSmtpOutboundSSL.Name = "cboSmtpOutboundSSL";
            // 
            // lblSmtpOutboundUserName
            // 
            resources.ApplyResources(this.lblSmtpOutboundUserName, "lblSmtpOutboundUserName");
            this.lblSmtpOutboundUserName.Name = "lblSmtpOutboundUserName";
            // 
            // lblSmtpOutboundPassword
            // 
            resources.ApplyResources(this.lblSmtpOutboundPassword, "lblSmtpOutboundPassword");
            this.lblSmtpOutboundPassword.Name = "lblSmtpOutboundPassword";
            // 
            // txtSmtpOutboundUserName
            // 
            resources.ApplyResources(this.txtSmtpOutboundUserName, "txtSmtpOutboundUserName");
            this.txtSmtpOutboundUserName.Name = "txtSmtpOutboundUserName";
            // 
            // lblSmtpOutboundSSL
            // 
            resources.ApplyResources(this.lblSmtpOutboundSSL, "lblSmtpOutboundSSL");
            this.lblSmtpOutboundSSL.Name = "lblSmtpOutboundSSL";
            // 
            // btnTestSmtpOutboundConnection
            // 
            resources.ApplyResources(this.btnTestSmtpOutboundConnection, "btnTestSmtpOutboundConnection");
            this.btnTestSmtpOutboundConnection.Name = "btnTestSmtpOutboundConnection";
            this.btnTestSmtpOutboundConnection.UseVisualStyleBackColor = true;
            this.btnTestSmtpOutboundConnection.Click += new System.EventHandler(this.btnTestSmtpOutboundConnection_Click);
            // 
            // lblSmtpOutboundHostName
            // 
            resources.ApplyResources(this.lblSmtpOutboundHostName, "lblSmtpOutboundHostName");
            this.lblSmtpOutboundHostName.Name = "lblSmtpOutboundHostName";
            // 
            // txtSmtpOutboundHostName
            // 
            resources.ApplyResources(this.txtSmtpOutboundHostName, "txtSmtpOutboundHostName");
            this.txtSmtpOutboundHostName.Name = "txtSmtpOutboundHostName";
            // 
            // grpSmtpOutbound
            // 
            this.grpSmtpOutbound.Controls.Add(this.chkSmtpOutboundEnableOAuth2);
            this.grpSmtpOutbound.Controls.Add(this.btnSmtpOutboundConfigureOAuth);
            this.grpSmtpOutbound.Controls.Add(this.lblSmtpOutboundEnableOAuth2);
            this.grpSmtpOutbound.Controls.Add(this.txtSmtpOutboundPassword);
            this.grpSmtpOutbound.Controls.Add(this.lblSmtpOutboundPort);
            this.grpSmtpOutbound.Controls.Add(this.txtSmtpOutboundPort);
            this.grpSmtpOutbound.Controls.Add(this.cboSmtpOutboundSSL);
            this.grpSmtpOutbound.Controls.Add(this.lblSmtpOutboundUserName);
            this.grpSmtpOutbound.Controls.Add(this.lblSmtpOutboundPassword);
            this.grpSmtpOutbound.Controls.Add(this.txtSmtpOutboundUserName);
            this.grpSmtpOutbound.Controls.Add(this.lblSmtpOutboundSSL);
            this.grpSmtpOutbound.Controls.Add(this.btnTestSmtpOutboundConnection);
            this.grpSmtpOutbound.Controls.Add(this.lblSmtpOutboundHostName);
            this.grpSmtpOutbound.Controls.Add(this.txtSmtpOutboundHostName);
            resources.ApplyResources(this.grpSmtpOutbound, "grpSmtpOutbound");
            this.grpSmtpOutbound.Name = "grpSmtpOutbound";
            this.grpSmtpOutbound.TabStop = false;
            // 
            // chkOverrideMCSmtpOutboundConfig
            // 
            resources.ApplyResources(this.chkOverrideMCSmtpOutboundConfig, "chkOverrideMCSmtpOutboundConfig");
            this.chkOverrideMCSmtpOutboundConfig.Name = "chkOverrideMCSmtpOutboundConfig";
            this.chkOverrideMCSmtpOutboundConfig.UseVisualStyleBackColor = true;
            this.chkOverrideMCSmtpOutboundConfig.CheckedChanged += new System.EventHandler(this.chkOverrideMCConfig_CheckedChanged);
            // 
            // frmEditSmtpOutbound
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSmtpOutboundClose;
            this.Controls.Add(this.chkOverrideMCSmtpOutboundConfig);
            this.Controls.Add(this.btnSmtpOutboundHelp);
            this.Controls.Add(this.btnSmtpOutboundOK);
            this.Controls.Add(this.btnSmtpOutboundClose);
            this.Controls.Add(this.grpSmtpOutbound);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditSmtpOutbound";
            this.ShowInTaskbar = false;
            this.grpSmtpOutbound.ResumeLayout(false);
            this.grpSmtpOutbound.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
