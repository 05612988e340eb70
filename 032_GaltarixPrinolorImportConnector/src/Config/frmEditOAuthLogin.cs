/*
 * Modal dialog that collects the OAuth2 settings for one mailbox account, tests them by acquiring
 * tokens, and exposes the confirmed values through public properties. After construction the
 * caller calls SetConfiguredImportConnectorParams, which fills the controls and runs the
 * Initialize and Setup methods that enable fields by protocol, server, grant and authentication
 * mode; the selection-change handlers re-run the same methods from the shared fields. The login
 * button requests tokens directly for client credentials, uses a separate login form for the
 * Microsoft server, or opens the browser with a PKCE challenge whose verifier the OK button later
 * reuses. SaveSettings copies trimmed control values into the properties.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class frmEditOAuthLogin : Form
    {
        #region Fields
        Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditOAuthLogin));
        /// <summary>
        /// Mail protocol of the account being configured, given to the constructor; it decides
        /// which servers and grants are offered, is shown upper-cased and read-only, its name
        /// selects the per-protocol scopes, and it is passed to the token manager.
        /// </summary>
        public Pop3MailBox.eProtocol _ConfiguredProtocol { get; set; }
        public string _ConfiguredUserName { get; set; }
        /// <summary>
        /// Name of the selected authorization server; the literal "MICROSOFT" enables the tenant
        /// id, the separate login form and the redirect URI checks, while any other name uses the
        /// system browser and the pasted result box. Updated whenever the server combo changes.
        /// </summary>
        public string _AuthorizationServer { get; set; }
        /// <summary>
        /// Current grant; the grant and server handlers update it and SaveSettings reads it back
        /// from the combo. InitializeGrantsComboBox changes it to AUTHORIZATION_CODE when ROPC is
        /// not offered for the protocol.
        /// </summary>
        public GrantType _GrantType { get; set; }
        /// <summary>
        /// The properties from here to _Scopes are output values, written from trimmed text boxes
        /// by SaveSettings and read by the caller after OK.
        /// </summary>
        public string _TenantId { get; set; }
        public string _ClientId { get; set; }
        /// <summary>
        /// Also kept in step with the client secret text box by its TextChanged handler so that
        /// switching authentication mode can restore it; SaveSettings empties it in certificate
        /// mode.
        /// </summary>
        public string _ClientSecret { get; set; }
        public string _RedirectUri { get; set; }
        public string _AuthCodeUrl { get; set; }
        public string _TokenUrl { get; set; }
        /// <summary>
        /// Scope(s) the OAuth2 token is requested for.
        /// Multiple scope values are to be provided space separated.
        /// This is not a required parameter and hence can be null.
        /// </summary>
        public string _Scopes { get; set; }
        /// <summary>
        /// Proxy settings; ValidateInputs accepts an empty address or one of the form host:port.
        /// </summary>
        public string _ProxyServerAddress { get; set; }
        public string _ProxyUserName { get; set; }
        public string _ProxyPassword { get; set; }

        /// <summary>
        /// Chosen authentication mode; the combo handler sets it by casting the selected index, so
        /// it depends on the item order CLIENT_SECRET then CERTIFICATE_BASED.
        /// </summary>
        public AuthenticationMode _AuthenticationMode { get; set; }

        /// <summary>
        /// Certificate thumbprint, kept current by the thumbprint TextChanged handler and emptied
        /// by SaveSettings in client-secret mode.
        /// </summary>
        public string _Thumbprint { get; set; }

        /// <summary>
        /// PKCE code challenge method sent in the browser request; S256 means the challenge is the
        /// base64url SHA-256 hash of the verifier.
        /// </summary>
        private const string _AuthorizationCodeChallengeMethod = "S256";
        /// <summary>
        /// PKCE verifier created on each login click; the token exchange behind the OK button
        /// reuses it, so a second login click replaces the verifier that matched a code from the
        /// first browser session.
        /// </summary>
        private string _AuthorizationCodeVerifier { get; set; }
        /// <summary>
        /// Set by the login click and later read by GetOAuthTokensFromAuthCode, so the OK exchange
        /// in the browser flow uses the authentication mode chosen at login time.
        /// </summary>
        private bool _IsCertificateBasedAuthentication { get; set; }
        /// <summary>
        /// Signed JWT built in certificate mode, or empty; like the flag above it is reset at the
        /// start of each login click.
        /// </summary>
        private string _ClientAssertion { get; set; }

        /// <summary>
        /// Container owning components such as the tool tip; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cboProtocol;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnOAuthLoginHelp;
        private System.Windows.Forms.GroupBox grpOAuthLogin;
        private System.Windows.Forms.GroupBox grpOAuthLoginInputParams;
        private System.Windows.Forms.TextBox txtOAuthLoginClientSecret;
        private System.Windows.Forms.Label lblOAuthLoginRedirectUri;
        private System.Windows.Forms.Label lblOAuthLoginClientId;
        private System.Windows.Forms.TextBox txtOAuthLoginRedirectUri;
        private System.Windows.Forms.TextBox txtOAuthLoginClientId;
        private System.Windows.Forms.Label lblOAuthLoginClientSecret;
        private System.Windows.Forms.TextBox txtOAuthLoginTenantId;
        private System.Windows.Forms.Label lblOAuthLoginTenantId;
        private System.Windows.Forms.Button btnOAuthLoginManageAuthServers;
        private System.Windows.Forms.TextBox txtOAuthLoginTokenUrl;
        private System.Windows.Forms.Label lblOAuthLoginAuthCodeUrl;
        private System.Windows.Forms.TextBox txtOAuthLoginAuthCodeUrl;
        private System.Windows.Forms.Label lblOAuthLoginTokenUrl;
        private System.Windows.Forms.TextBox txtOAuthLoginScopes;
        private System.Windows.Forms.Label lblOAuthLoginScopes;
        private System.Windows.Forms.Label lblOAuthLoginGrantType;
        private System.Windows.Forms.ComboBox cboOAuthLoginGrantType;
        private System.Windows.Forms.ComboBox cboAuthLoginAuthServer;
        private System.Windows.Forms.Label lblOAuthLoginAuthServer;
        private System.Windows.Forms.GroupBox grpOAuthLoginPreConfiguredValues;
        private System.Windows.Forms.TextBox txtOAuthLoginConfiguredUserName;
        private System.Windows.Forms.TextBox txtOAuthLoginConfiguredProtocol;
        private System.Windows.Forms.Label lblOAuthLoginConfiguredProtocol;
        private System.Windows.Forms.Label lblOAuthLoginConfiguredUserName;
        private System.Windows.Forms.GroupBox grpOAuthLoginConfigureProxySettings;
        private System.Windows.Forms.TextBox txtOAuthLoginProxyPassword;
        private System.Windows.Forms.Label lblOAuthLoginProxyPassword;
        private System.Windows.Forms.Label lblOAuthLoginProxyServerAddress;
        private System.Windows.Forms.TextBox txtOAuthLoginProxyServerAddress;
        private System.Windows.Forms.Label lblOAuthLoginProxyUsername;
        private System.Windows.Forms.TextBox txtOAuthLoginProxyUsername;
        private System.Windows.Forms.Button btnOAuthLoginCancel;
        private System.Windows.Forms.Button btnOAuthLoginOK;
        private System.Windows.Forms.Button btnOAuthLoginLogin;
        private System.Windows.Forms.GroupBox grpAuthMode;
        private System.Windows.Forms.ComboBox comboAuthMode;
        private System.Windows.Forms.Label lblAuthMode;
        private System.Windows.Forms.TextBox txtThumbprint;
        private System.Windows.Forms.Label lblThumbprint;
        /// <summary>
        /// Label and box for the text the user pastes back after the browser login; enabled only
        /// for the authorization code grant with a non-Microsoft server.
        /// </summary>
        private System.Windows.Forms.Label lblOAuthAuthCodeResult;
        private System.Windows.Forms.TextBox txtOAuthAuthCodeResult;
        #endregion

        #region Constructors 
        /// <summary>
        /// Builds the controls, then applies localized texts, then stores the inputs. The combo
        /// boxes keep their designer items until SetConfiguredImportConnectorParams runs, so that
        /// call has to come before the dialog is shown.
        /// </summary>
        public frmEditOAuthLogin(string authorizationServer, GrantType grantType, Pop3MailBox.eProtocol configuredProtocol, string configuredUserName)
        {
            InitializeComponent();
            LocalizeForm();
            _AuthorizationServer = authorizationServer;
            _GrantType = grantType;
            _ConfiguredProtocol = configuredProtocol;
            _ConfiguredUserName = configuredUserName;
        }
        #endregion
        /// <summary>
        /// Privately contains actual Scopes configured in the Configuration Import Connector UI.
        /// This is used to mask the scopes based on configured Protocol and grant selection, post which it can be restored back when needed.
        /// </summary>
        private string _inputScopes;

        /// <summary>
        /// This method populates OAuth related configured properties in the UI.
        /// </summary>
        /// <param name="tenantId"> Directory (tenant) ID </param>
        /// <param name="clientId">Application (client) ID or Client ID</param>
        /// <param name="clientSecret">Client secret</param>
        /// <param name="redirectUri">Redirect URI</param>
        /// <param name="authCodeUrl">Authorization code flow URL including required query parameters. This is the authorization code endpoint URL that you use to make a request to Microsoft identity platform to request permission for application.</param>
        /// <param name="tokenUrl">Token endpoint URI used by application to acquire token using authorization code flow. Application uses the token endpoint URL to make a request to Microsoft identity platform for acquiring tokens.</param>
        /// <param name="scopes">Private contains actual Scopes configured in the Configuration Import Connector UI, used to mask the scopes based on configured Protocol and grant selection, post which it can be restored back when needed.</param>
        public void SetConfiguredImportConnectorParams(string tenantId, string clientId, string clientSecret, string redirectUri, string authCodeUrl,
            string tokenUrl, string scopes, AuthenticationMode authenticationMode, string thumbprint,
            string proxyServerAddress, string proxyUserName, string proxyPassword)
        {
            // Text box assignments raise TextChanged, so setting the client secret here also
            // updates _ClientSecret through its handler.
            txtOAuthLoginTenantId.Text = tenantId;
            txtOAuthLoginClientId.Text = clientId;
            txtOAuthLoginClientSecret.Text = clientSecret;
            txtOAuthLoginRedirectUri.Text = redirectUri;
            txtOAuthLoginAuthCodeUrl.Text = authCodeUrl;
            txtOAuthLoginTokenUrl.Text = tokenUrl;
            // Keeps the caller's scopes so PopulateOAuthURLsAndScopes can put them back for the
            // client credentials grant after another grant replaced the text with server defaults.
            _inputScopes = scopes;
            _AuthenticationMode = authenticationMode;
            _Thumbprint = thumbprint;
            // Seeds the cached secret that comboAuthMode_SelectedIndexChanged writes back into the
            // text box.
            _ClientSecret = clientSecret;

            txtOAuthLoginScopes.Text = scopes;

            txtOAuthLoginProxyServerAddress.Text = proxyServerAddress;
            txtOAuthLoginProxyUsername.Text = proxyUserName;
            txtOAuthLoginProxyPassword.Text = proxyPassword;

            // Order matters: the server list may change the selection and trigger its handler,
            // grants come next, the authentication mode list depends on the grant (ROPC allows
            // only client secret), the enable state depends on the mode, and
            // PopulateOAuthURLsAndScopes runs last and may overwrite the scopes set above with the
            // server's per-protocol defaults.
            InitializeAuthServersComboBox();
            InitializeGrantsComboBox();

            InitializeAuthenticationModeComboBox();
            EnableDisableAuthModeControls();

            SetupUIBasedOnROPCGrant();
            PopulateOAuthURLsAndScopes();
            // Trim requires a non-null configured user name. Both boxes are made read-only because
            // they show the account and protocol the tokens are stored for rather than inputs.
            txtOAuthLoginConfiguredUserName.Text = _ConfiguredUserName.Trim();
            txtOAuthLoginConfiguredUserName.ReadOnly = true;
            txtOAuthLoginConfiguredProtocol.Text = _ConfiguredProtocol.ToString().ToUpper();
            txtOAuthLoginConfiguredProtocol.ReadOnly = true;
        }

        /// <summary>
        /// This method is used to Localize all the labels and buttons in POP3 OAuth dialog for POP3 MailBox connector configuration.
        /// </summary>
        private void LocalizeForm() 
        {
            // Every caption and tool tip comes from the resources and replaces the designer text;
            // this runs right after InitializeComponent so that all controls exist.
            this.Text = Resources.frmOAuthLoginTitle;
            grpOAuthLogin.Text = Resources.grpOAuthLogin;
            grpOAuthLoginInputParams.Text = Resources.grpOAuthLoginInputParams;
            grpOAuthLoginPreConfiguredValues.Text = Resources.grpOAuthLoginPreConfiguredValues;
            lblOAuthLoginConfiguredUserName.Text = Resources.lblOAuthLoginConfiguredUserName;
            lblOAuthLoginConfiguredProtocol.Text = Resources.lblOAuthLoginConfiguredProtocol;
            lblOAuthLoginAuthServer.Text = Resources.lblOAuthLoginAuthServer;
            lblOAuthLoginTenantId.Text = Resources.lblOAuthLoginTenantId;
            lblOAuthLoginClientId.Text = Resources.lblOAuthLoginClientId;
            lblOAuthLoginClientSecret.Text = Resources.lblOAuthLoginClientSecret;
            lblOAuthLoginRedirectUri.Text = Resources.lblOAuthLoginRedirectUri;
            grpOAuthLoginConfigureProxySettings.Text = Resources.grpOAuthLoginConfigureProxySettings;
            lblOAuthLoginProxyServerAddress.Text = Resources.lblOAuthLoginProxyServerAddress;
            lblOAuthLoginProxyUsername.Text = Resources.lblOAuthLoginProxyUsername;
            lblOAuthLoginProxyPassword.Text = Resources.lblOAuthLoginProxyPassword;
            lblOAuthLoginGrantType.Text = Resources.lblOAuthLoginGrantType;
            lblOAuthLoginAuthCodeUrl.Text = Resources.lblOAuthLoginAuthCodeUrl;
            lblOAuthLoginTokenUrl.Text = Resources.lblOAuthLoginTokenUrl;
            lblOAuthLoginScopes.Text = Resources.lblOAuthLoginScopes;
            btnOAuthLoginManageAuthServers.Text = Resources.btnOAuthLoginManageAuthServers;
            btnOAuthLoginLogin.Text = Resources.btnOAuthLoginLogin;
            btnOAuthLoginOK.Text = Resources.btnOAuthLoginOK;
            btnOAuthLoginCancel.Text = Resources.btnOAuthLoginCancel;
            btnOAuthLoginHelp.Text = Resources.btnOAuthLoginHelp;
            lblAuthMode.Text = Resources.lblAuthMode;
            lblThumbprint.Text = Resources.lblThumbprint;
            grpAuthMode.Text = Resources.grpAuthMode;
            lblOAuthAuthCodeResult.Text = Resources.lblOAuthAuthCodeResult;


            toolTip1.SetToolTip(grpOAuthLoginPreConfiguredValues, Resources.Hint_grpOAuthLoginPreConfiguredValues);
            toolTip1.SetToolTip(txtOAuthLoginConfiguredUserName, Resources.Hint_txtOAuthLoginConfiguredUserName);
            toolTip1.SetToolTip(txtOAuthLoginConfiguredProtocol, Resources.Hint_txtOAuthLoginConfiguredProtocol);
            toolTip1.SetToolTip(cboAuthLoginAuthServer, Resources.Hint_cboAuthLoginAuthServer);
            toolTip1.SetToolTip(txtOAuthLoginTenantId, Resources.Hint_txtOAuthLoginTenantId);
            toolTip1.SetToolTip(txtOAuthLoginClientId, Resources.Hint_txtOAuthLoginClientId);
            toolTip1.SetToolTip(txtOAuthLoginClientSecret, Resources.Hint_txtOAuthLoginClientSecret);
            toolTip1.SetToolTip(txtOAuthLoginRedirectUri, Resources.Hint_txtOAuthLoginRedirectUri);
            toolTip1.SetToolTip(grpOAuthLoginConfigureProxySettings, Resources.Hint_grpOAuthLoginConfigureProxySettings);
            toolTip1.SetToolTip(txtOAuthLoginProxyServerAddress, Resources.Hint_txtOAuthLoginProxyServerAddress);
            toolTip1.SetToolTip(txtOAuthLoginProxyUsername, Resources.Hint_txtOAuthLoginProxyUsername);
            toolTip1.SetToolTip(txtOAuthLoginProxyPassword, Resources.Hint_txtOAuthLoginProxyPassword);
            toolTip1.SetToolTip(cboOAuthLoginGrantType, Resources.Hint_cboOAuthLoginGrantType);
            toolTip1.SetToolTip(txtOAuthLoginAuthCodeUrl, Resources.Hint_txtOAuthLoginAuthCodeUrl);
            toolTip1.SetToolTip(txtOAuthLoginTokenUrl, Resources.Hint_txtOAuthLoginTokenUrl);
            toolTip1.SetToolTip(txtOAuthLoginScopes, Resources.Hint_txtOAuthLoginScopes);
            toolTip1.SetToolTip(btnOAuthLoginManageAuthServers, Resources.Hint_btnOAuthLoginManageAuthServers);
            toolTip1.SetToolTip(btnOAuthLoginLogin, Resources.Hint_btnOAuthLoginLogin);
            toolTip1.SetToolTip(btnOAuthLoginOK, Resources.Hint_btnOAuthLoginOK);
            toolTip1.SetToolTip(btnOAuthLoginCancel, Resources.Hint_btnOAuthLoginCancel);
            toolTip1.SetToolTip(btnOAuthLoginHelp, Resources.Hint_btnOAuthLoginHelp);
            toolTip1.SetToolTip(comboAuthMode, Resources.Hint_comboAuthMode);
            toolTip1.SetToolTip(txtThumbprint, Resources.Hint_txtThumbprint);
            toolTip1.SetToolTip(txtOAuthAuthCodeResult, Resources.Hint_txtOAuthAuthCodeResult);
        }

        /// <summary>
        /// Extra checks for the Microsoft server with the authorization code grant; each failure
        /// shows a message, focuses the field and returns false at the first problem.
        /// </summary>
        private bool ValidateMicrosoftSpecificInputs(string tenantId, string redirectUri)
        {
            if (string.IsNullOrEmpty(tenantId))
            {
                MessageBox.Show(Resources.ErrorMessageTenantIdEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginTenantId.Focus();
                return false;
            }

            // The scheme check ignores case; anything other than http, https or customscheme
            // followed by "//" is refused. redirectUri must be non-null, which holds for the
            // trimmed TextBox text callers pass.
            if (!(redirectUri.ToLower().StartsWith("http://") ||
                redirectUri.ToLower().StartsWith("https://") ||
                redirectUri.ToLower().StartsWith("customscheme://")))
            {
                MessageBox.Show(Resources.ErrorMessageRedirectUriNotStartingWithHttpOrHttpsOrCustomScheme, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginRedirectUri.Focus();
                return false;
            }

            if (redirectUri.Substring(redirectUri.IndexOf("//") + 2).Length <= 2)
            {
                MessageBox.Show(Resources.ErrorMessageRedirectUriNotInExpectedFormat, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginRedirectUri.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validations on valid non-empty inputs supplied for various OAuth parameters
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="clientId"></param>
        /// <param name="clientSecret"></param>
        /// <param name="redirectUri"></param>
        /// <param name="authCodeEndPointUrl"></param>
        /// <param name="tokenEndPointUri"></param>
        /// <returns></returns>
        private bool ValidateInputs(string tenantId, string clientId,
            string clientSecret, string redirectUri, string authCodeEndPointUrl, string tokenEndPointUri,
            string proxyServerAddress)
        {
            // Checks run in a fixed order and stop at the first failure with a message and focus
            // on the field. The auth code URL is required only when the grant combo shows the
            // authorization code grant; the token URL and scopes are always required, and scopes
            // are read from the text box, not from a parameter.
            if (cboOAuthLoginGrantType.SelectedItem.ToString() == Resources.Text_AuthorizationCodeGrantName
                && string.IsNullOrEmpty(authCodeEndPointUrl.Trim()))
            {
                MessageBox.Show(Resources.ErrorMessageAuthCodeURLEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginAuthCodeUrl.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(tokenEndPointUri.Trim()))
            {
                MessageBox.Show(Resources.ErrorMessageTokenURLEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginTokenUrl.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(txtOAuthLoginScopes.Text.Trim()))
            {
                MessageBox.Show(Resources.ErrorMessageScopesEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginScopes.Focus();
                return false;
            }

            // Microsoft-specific checks run before the client id check and only for the
            // authorization code grant, judged from _GrantType rather than from the combo text.
            if (_AuthorizationServer == "MICROSOFT" &&
                _GrantType == GrantType.AUTHORIZATION_CODE &&
                !ValidateMicrosoftSpecificInputs(tenantId, redirectUri))
            {
                return false;
            }

            if (string.IsNullOrEmpty(clientId.Trim()))
            {
                MessageBox.Show(Resources.ErrorMessageClientIdEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginClientId.Focus();
                return false;
            }

            // The redirect URI is required only for the authorization code grant; other grants may
            // leave it empty.
            if (_GrantType == GrantType.AUTHORIZATION_CODE &&
                    string.IsNullOrEmpty(redirectUri))
            {
                MessageBox.Show(Resources.ErrorMessageRedirectURIEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtOAuthLoginRedirectUri.Focus();
                return false;
            }

            // An empty proxy address means no proxy. Otherwise splitting on ':' must give exactly
            // two non-blank parts: "proxy:8080" passes, while "proxy" (one part), "a:b:c" (three
            // parts) and ":8080" (blank host) are refused.
            if (!string.IsNullOrEmpty(proxyServerAddress.Trim()))
            {
                string[] serverParams = proxyServerAddress.Split(new char[] { ':' });
                if(serverParams.Length != 2)
                {
                    MessageBox.Show(Resources.ErrorMessageProxyServerAddressNotInExpectedFormat, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtOAuthLoginProxyServerAddress.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(serverParams[0].Trim()) || string.IsNullOrEmpty(serverParams[1].Trim()))
                {
                    MessageBox.Show(Resources.ErrorMessageProxyServerAddressNotInExpectedFormat, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtOAuthLoginProxyServerAddress.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Populates the OAuth Auth Code Url and Token Code Url based on the selected OAuth Authorization Server,
        /// and masks the scopes based on configured Protocol and grant selection.
        /// </summary>
        private void PopulateOAuthURLsAndScopes()
        {
            // For non-ROPC grants the fields are left untouched when OAuthServerConfig knows no
            // server of that name. For ROPC the three fields are blanked instead.
            if (_GrantType != GrantType.ROPC)
            {
                var authServer = OAuthServerConfig.GetOAuthServer(_AuthorizationServer);
                if (authServer != null)
                {
                    // The server's stored endpoints replace whatever was typed, each time the
                    // grant or server changes.
                    txtOAuthLoginAuthCodeUrl.Text = authServer.AuthCodeURL;
                    txtOAuthLoginTokenUrl.Text = authServer.TokenURL;
                    //For Client credentials Grant, configured scopes can be retained
                    if(_GrantType == GrantType.CLIENT_CREDENTIALS)
                    {
                        // Returning here skips the per-protocol default scopes so the
                        // caller-supplied scopes survive.
                        txtOAuthLoginScopes.Text = _inputScopes;
                        return;
                    }
                    // Other non-ROPC grants show the server's scopes for this protocol, replacing
                    // any typed text.
                    txtOAuthLoginScopes.Text = OAuthServerConfig.GetOAuthProtocolScopes(authServer, _ConfiguredProtocol.ToString());
                }
            }
            else
            {
                //clears the textboxes for ROPC grant
                txtOAuthLoginAuthCodeUrl.Text = txtOAuthLoginTokenUrl.Text = txtOAuthLoginScopes.Text = string.Empty;
            }
        }

        /// <summary>
        /// Populates the already cached OAuth Servers list with internally configured MICROSOFT OAuth server first followed by custom OAuth Server added/updated by the user
        /// </summary>
        private void InitializeAuthServersComboBox()
        {
            // Clearing also drops the designer's items; the list is rebuilt each time, including
            // after the manage-servers dialog closes.
            cboAuthLoginAuthServer.Items.Clear();
            cboAuthLoginAuthServer.ResetText();

            if (_ConfiguredProtocol == Pop3MailBox.eProtocol.MSGraph)//For MSGraph protocol only the Microsoft server is offered.
            {
                // Disabling the combo fixes the server; the early return skips
                // SetupAuthCodeDefaultBrowserUIControls on this path.
                cboAuthLoginAuthServer.Items.Add(new ComboItem("MICROSOFT", "MICROSOFT"));
                cboAuthLoginAuthServer.SelectedItem = "MICROSOFT";
                cboAuthLoginAuthServer.Enabled = false;
                return;
            }

            // Items use the server name as both key and text. A null list from OAuthServerConfig
            // leaves the combo empty.
            var cachedServers = OAuthServerConfig.GetAllOAuthServerNames();
            if (cachedServers != null)
            {
                foreach (var serverName in cachedServers)
                {
                    cboAuthLoginAuthServer.Items.Add(new ComboItem(serverName, serverName));
                }
            }
            // When Items.Contains reports the configured name it is selected; a selection change
            // runs cboAuthLoginAuthServer_SelectedIndexChanged, which rebuilds the grants and
            // endpoints.
            if (cboAuthLoginAuthServer.Items.Contains(_AuthorizationServer))
            {
                cboAuthLoginAuthServer.SelectedItem = _AuthorizationServer;
            }
            else
            {
                //MICROSOFT is internally configured as the first server is the list and hence the default server is set to MICROSOFT
                if(cboAuthLoginAuthServer.Items.Count == 1)
                {
                    cboAuthLoginAuthServer.SelectedItem = "MICROSOFT";
                }                
            }
            // Runs with the current _AuthorizationServer and _GrantType, so the result box and
            // grant lock match the server state.
            SetupAuthCodeDefaultBrowserUIControls();
        }

        /// <summary>
        /// This method initializes the grant types combo box with applicable grant types supported by import connector
        /// </summary>
        private void InitializeGrantsComboBox()
        {
            // Clearing removes the designer's plain string items, which SelectComboValue could not
            // cast to ComboItem.
            cboOAuthLoginGrantType.Items.Clear();
            cboOAuthLoginGrantType.ResetText();
            if (_ConfiguredProtocol == Pop3MailBox.eProtocol.MSGraph)//ROPC grant is offered only for MSGraph.
            {
                // ROPC is listed first and only for MSGraph.
                cboOAuthLoginGrantType.Items.Add(new ComboItem(GrantType.ROPC.ToString(), Resources.Text_ROPCGrantName));
            }
            else if (_GrantType == GrantType.ROPC)
            {
                // For other protocols a stored ROPC grant becomes the authorization code grant,
                // since ROPC is not in the list and SelectComboValue would otherwise find no
                // match.
                _GrantType = GrantType.AUTHORIZATION_CODE;
            }
            cboOAuthLoginGrantType.Items.Add(new ComboItem(GrantType.AUTHORIZATION_CODE.ToString(), Resources.Text_AuthorizationCodeGrantName));
            cboOAuthLoginGrantType.Items.Add(new ComboItem(GrantType.CLIENT_CREDENTIALS.ToString(), Resources.Text_ClientCredentialsGrantName));
            // Selects by key, the enum name; changing the selection runs
            // cboOAuthLoginGrantType_SelectedIndexChanged, which refreshes the grant-dependent
            // controls.
            SelectComboValue(cboOAuthLoginGrantType, _GrantType.ToString());

            //The grant selection is locked for SMTPOUTBOUND
            if (_ConfiguredProtocol == Pop3MailBox.eProtocol.SMTPOUTBOUND)
            {
                cboOAuthLoginGrantType.Enabled = false;
            }
        }

        /// <summary>
        /// This method initializes the Authentication mode combo box with supported Authentication Modes
        /// </summary>
        private void InitializeAuthenticationModeComboBox()
        {
            // Rebuilt on every grant change so certificate mode appears or disappears with ROPC.
            // Items are added in enum order, which comboAuthMode_SelectedIndexChanged relies on
            // when it casts the index.
            comboAuthMode.Items.Clear();
            comboAuthMode.ResetText();
            comboAuthMode.Items.Add(new ComboItem(AuthenticationMode.CLIENT_SECRET.ToString(), Resources.Text_AuthenticationMode_ClientSecret));

            //Certificate based authentication is not supported with ROPC grant
            if (_GrantType != GrantType.ROPC)
            {
                comboAuthMode.Items.Add(new ComboItem(AuthenticationMode.CERTIFICATE_BASED.ToString(), Resources.Text_AuthenticationMode_Certificate));
            }
            else //For ROPC grant, the only supported authentication mode is CLIENT_SECRET
            {
                // Forcing the mode here lets SelectComboValue find a match, since the certificate
                // item is absent for ROPC.
                _AuthenticationMode = AuthenticationMode.CLIENT_SECRET;
            }
            // SelectComboValue leaves the selection unchanged if no key matches.
            SelectComboValue(comboAuthMode, _AuthenticationMode.ToString());
        }

        /// <summary>
        /// This method populates the UI based on selected grant.
        /// The communication endpoint fields are greyed out and populated automatically for ROPC grant.
        /// </summary>
        private void SetupUIBasedOnROPCGrant()
        {
            // Client credentials has no user redirect, so the auth code URL and redirect URI are
            // disabled while the token URL and scopes stay editable. The proxy group's state is
            // not changed in this branch.
            if (_GrantType == GrantType.CLIENT_CREDENTIALS)
            {
                //Disable Auth Code and Redirect URI for Client Credentials and enable Token URL
                lblOAuthLoginAuthCodeUrl.Enabled = txtOAuthLoginAuthCodeUrl.Enabled = false;
                lblOAuthLoginTokenUrl.Enabled = txtOAuthLoginTokenUrl.Enabled = true;
                lblOAuthLoginRedirectUri.Enabled = txtOAuthLoginRedirectUri.Enabled = false;
                lblOAuthLoginScopes.Enabled = txtOAuthLoginScopes.Enabled = true;
                btnOAuthLoginManageAuthServers.Enabled = true;
            }
            else
            {
                //Endpoint fields are read-only for ROPC grant with MSGraph.
                bool isEditable = true;

                // For ROPC on MSGraph all endpoint, scope, proxy and manage-servers controls are
                // disabled; every other case that is not client credentials enables them.
                if((_ConfiguredProtocol == Pop3MailBox.eProtocol.MSGraph) && (_GrantType == GrantType.ROPC))
                {
                    isEditable = false;
                }
                lblOAuthLoginRedirectUri.Enabled = txtOAuthLoginRedirectUri.Enabled = lblOAuthLoginAuthCodeUrl.Enabled = txtOAuthLoginAuthCodeUrl.Enabled =
                    lblOAuthLoginTokenUrl.Enabled = txtOAuthLoginTokenUrl.Enabled = lblOAuthLoginScopes.Enabled = txtOAuthLoginScopes.Enabled = grpOAuthLoginConfigureProxySettings.Enabled = btnOAuthLoginManageAuthServers.Enabled = isEditable;
            }

            // The tenant id is enabled only for the Microsoft server. There the login button is
            // disabled for ROPC; in the other branch its enabled state is left as it was.
            if (_AuthorizationServer == "MICROSOFT")
            {
                lblOAuthLoginTenantId.Enabled = txtOAuthLoginTenantId.Enabled = true;
                btnOAuthLoginLogin.Enabled = (_GrantType != GrantType.ROPC) ? true : false;
            }
            else
            {
                lblOAuthLoginTenantId.Enabled = txtOAuthLoginTenantId.Enabled = false; //This gets enabled only for Microsoft Auth Server
            }
        }

        /// <summary>
        /// This method is used to enable and disable the controls based on authentication mode.
        /// Certificate can be configured for all grants except ROPC and in this scenario Client secret shall be disabled.
        /// If client secret is configured, thumbprint has to be disabled.
        /// </summary>
        private void EnableDisableAuthModeControls()
        {
            // Exactly one of thumbprint and client secret is enabled: certificate mode enables the
            // thumbprint, any other mode enables the secret.
            bool isEnabled = true;
            if (_AuthenticationMode == AuthenticationMode.CERTIFICATE_BASED)
            {
                lblThumbprint.Enabled = txtThumbprint.Enabled = isEnabled;
                lblOAuthLoginClientSecret.Enabled = txtOAuthLoginClientSecret.Enabled = !isEnabled;
            }
            else
            {
                lblThumbprint.Enabled = txtThumbprint.Enabled = !isEnabled;
                lblOAuthLoginClientSecret.Enabled = txtOAuthLoginClientSecret.Enabled = isEnabled;
            }
        }

        /// <summary>
        /// Parses the selected item's key back to the enum; a grant must be selected, as the cast
        /// and the Key access fail on null.
        /// </summary>
        private GrantType GetSelectedGrant()
        {
            return (GrantType)Enum.Parse(typeof(GrantType), ((ComboItem)cboOAuthLoginGrantType.SelectedItem).Key);
        }

        /// <summary>
        /// Selects the first item whose key equals the given key and stops. Every item must be a
        /// ComboItem for the foreach cast, which holds after the Initialize methods have cleared
        /// the designer items.
        /// </summary>
        private void SelectComboValue(ComboBox cbo, string key)
        {
            foreach (ComboItem item in cbo.Items)
            {
                if (item.Key == key)
                {
                    cbo.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// This method captures inputs on UI to private fields of this form whenever OK button is clicked for storing required properties during configuration Save
        /// </summary>
        /// <param name="saveOAuthServerCache"></param>
        private void SaveSettings(bool saveOAuthServerCache = false)
        {
            // Grant and authentication mode are read from the combos rather than the fields, so
            // the saved values match what is displayed.
            _GrantType = GetSelectedGrant();
            _TenantId = txtOAuthLoginTenantId.Text.Trim();
            _ClientId = txtOAuthLoginClientId.Text.Trim();
            _RedirectUri = txtOAuthLoginRedirectUri.Text.Trim();
            _ProxyServerAddress = txtOAuthLoginProxyServerAddress.Text.Trim();
            _ProxyUserName = txtOAuthLoginProxyUsername.Text.Trim();
            _ProxyPassword = txtOAuthLoginProxyPassword.Text.Trim();
            _AuthCodeUrl = txtOAuthLoginAuthCodeUrl.Text.Trim();
            _TokenUrl = txtOAuthLoginTokenUrl.Text.Trim();
            _Scopes = txtOAuthLoginScopes.Text.Trim();
            _AuthenticationMode = (AuthenticationMode)Enum.Parse(typeof(AuthenticationMode), ((ComboItem)comboAuthMode.SelectedItem).Key);
            // Only the credential of the chosen mode is kept and the other is blanked, so a secret
            // and a thumbprint are never both saved.
            if (_AuthenticationMode == AuthenticationMode.CERTIFICATE_BASED)
            {
                _Thumbprint = txtThumbprint.Text.Trim();
                _ClientSecret = string.Empty;//Client Secret shall be set to empty if any of the value of Client Secret and Thumbprint are auto populated.
            }
            else
            {
                _Thumbprint = string.Empty;//thumbprint shall be set to empty if any of the value of Client Secret and Thumbprint are auto populated.
                _ClientSecret = txtOAuthLoginClientSecret.Text.Trim();
            }

            // With saveOAuthServerCache, passed after tokens were obtained, a non-Microsoft
            // server's endpoints and scopes for this protocol are written through
            // OAuthServerConfig so that later dialogs offer them.
            if (saveOAuthServerCache)
            {
                var server = new OAuthServer
                {
                    AuthCodeURL = _AuthCodeUrl,
                    TokenURL = _TokenUrl,
                    ProtocolScopes = new Dictionary<string, string>() {
                        {_ConfiguredProtocol.ToString().ToUpper(), _Scopes}
                    }
                };
                if (_AuthorizationServer != "MICROSOFT")
                {
                    OAuthServerConfig.AddOrUpdateOAuthServerInternally(_AuthorizationServer, _AuthCodeUrl, _TokenUrl, _ConfiguredProtocol.ToString(), _Scopes);
                }
            }
        }
        /// <summary>
        /// This method shows the help topic of the OAuth login dialog, as web help or as HTML help depending on the brand.
        /// </summary>
        private void ShowHelp()
        {
            // The brand provider decides between web help and compiled HTML help. For web help the
            // link is the web help path, a backslash, then "configuration\" and the page name.
            if (BrandProviderRegistry.Instance() is AEFIBrandProvider)
            {
                var link = String.Format("{0}\\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(), "configuration\\", "t_configureauth.html");
                WebHelp.Instance.ShowHelp(link);
            }
            else
            {
                ConfigInfo.HtmlHelp(this.Handle, BrandProviderRegistry.Instance().GetHelpPath(), 15, 14);
            }           
        }

        /// <summary>
        /// This method enables / disables UI controls based on Auth server.
        /// For Authorization Code grant with an Auth server other than Microsoft, the auth code result box is enabled and the grant selection is locked.
        /// Otherwise the auth code result box is disabled and the grant selection is enabled, unless it is locked for SMTPOUTBOUND.
        /// </summary>
        private void SetupAuthCodeDefaultBrowserUIControls()
        {
            // The non-Microsoft authorization code flow goes through the system browser, so the
            // pasted-result box is enabled and the grant combo is disabled, so the grant cannot
            // change until the server does.
            if ((_GrantType == GrantType.AUTHORIZATION_CODE) && _AuthorizationServer != "MICROSOFT")
            {
                lblOAuthAuthCodeResult.Enabled = txtOAuthAuthCodeResult.Enabled = true;
                cboOAuthLoginGrantType.SelectedItem = Resources.Text_AuthorizationCodeGrantName;
                lblOAuthLoginGrantType.Enabled = cboOAuthLoginGrantType.Enabled = false;
            }
            else
            {
                lblOAuthAuthCodeResult.Enabled = txtOAuthAuthCodeResult.Enabled = false;
                lblOAuthLoginGrantType.Enabled = true;
                // Otherwise the grant combo is enabled except for SMTPOUTBOUND, matching the lock
                // set in InitializeGrantsComboBox.
                cboOAuthLoginGrantType.Enabled = _ConfiguredProtocol != Pop3MailBox.eProtocol.SMTPOUTBOUND;
            }
        }

        /// <summary>
        /// This method handles cboOAuthLoginGrantType index changed events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboOAuthLoginGrantType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected; then nothing is refreshed.
            ComboItem selectedItem = (ComboItem)cboOAuthLoginGrantType.SelectedItem;
            if (selectedItem != null)
            {
                // Order: UI enablement and endpoints first, then the authentication mode list,
                // which may force CLIENT_SECRET for ROPC and so must come before
                // EnableDisableAuthModeControls.
                _GrantType = (GrantType)Enum.Parse(typeof(GrantType), selectedItem.Key);
                SetupUIBasedOnROPCGrant();
                PopulateOAuthURLsAndScopes();
                InitializeAuthenticationModeComboBox();
                EnableDisableAuthModeControls();
                SetupAuthCodeDefaultBrowserUIControls();
            }
        }

        /// <summary>
        /// This method handles index changed events of cboAuthLoginAuthServer server combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboAuthLoginAuthServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same null guard as the grant handler.
            ComboItem selectedItem = (ComboItem)cboAuthLoginAuthServer.SelectedItem;
            if (selectedItem != null)
            {
                // The key is the server name; rebuilding the grant list may replace ROPC and
                // select a grant before the server's endpoints and scopes are loaded.
                _AuthorizationServer = selectedItem.Key;
                InitializeGrantsComboBox();
                PopulateOAuthURLsAndScopes();
                SetupAuthCodeDefaultBrowserUIControls();
            }
        }

        /// <summary>
        /// This method handles click event for Manage Auth Servers button and opens Manage Auth Servers window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOAuthLoginManageAuthServers_Click(object sender, EventArgs e)
        {
            // Opens only when at least one server is listed. The dialog is modal and is disposed
            // after it closes, then the list is rebuilt to pick up added, changed or removed
            // servers.
            if (cboAuthLoginAuthServer.Items.Count > 0)
            {
                string authServer = cboAuthLoginAuthServer.SelectedItem?.ToString();
                frmManageAuthServers form = new frmManageAuthServers();
                form.ShowDialog(this);
                form.Dispose();
                InitializeAuthServersComboBox();
            }
        }

        /// <summary>
        /// This method handles click event of Acquire token button through which the user session is initiated via Login page of auth server and either authcode or access token is captured.
        /// For Client Credentials Grant, an access token is requested directly via token URL
        /// For Authorization Code grant with the Microsoft server, the auth code is acquired through the auth server login and exchanged for tokens.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnOAuthLoginLogin_Click(object sender, EventArgs e)
        {
            // All inputs are read once from the controls and trimmed. The assertion and
            // certificate flag are reset so values from a previous login attempt do not carry
            // over.
            var configuredUser = txtOAuthLoginConfiguredUserName.Text.Trim();
            var tenantId = txtOAuthLoginTenantId.Text.Trim();
            var clientId = txtOAuthLoginClientId.Text.Trim();
            var clientSecret = txtOAuthLoginClientSecret.Text.Trim();
            var redirectUri = txtOAuthLoginRedirectUri.Text.Trim();
            var authCodeEndPointUrl = txtOAuthLoginAuthCodeUrl.Text.Trim();
            var tokenEndPointUri = txtOAuthLoginTokenUrl.Text.Trim();
            var scopes = txtOAuthLoginScopes.Text.Trim();
            var proxyServerAddress = txtOAuthLoginProxyServerAddress.Text.Trim();
            var proxyUserName = txtOAuthLoginProxyUsername.Text.Trim();
            var proxyPassword = txtOAuthLoginProxyPassword.Text.Trim();
            var thumbprint = txtThumbprint.Text.Trim();
            _ClientAssertion = string.Empty;
            _IsCertificateBasedAuthentication = false;

            // Validation failures have already shown a message.
            if (!ValidateInputs(tenantId, clientId, clientSecret, redirectUri, authCodeEndPointUrl, tokenEndPointUri, proxyServerAddress))
                return;

            var tokenManager = new OAuth2TokenManager();
            // Passes the token URL with the tenant id to FixTemplatedUrl, which can replace it
            // through ref, before it is used for the assertion and the token request.
            OAuth2TokenManager.FixTemplatedUrl(tenantId, ref tokenEndPointUri);

            // The mode is detected by comparing the combo's text with the localized certificate
            // label; an empty assertion stops the login.
            if((comboAuthMode.SelectedItem.ToString()) == Resources.Text_AuthenticationMode_Certificate)
            {
                _IsCertificateBasedAuthentication = true;
                _ClientAssertion = CreateAssertion(thumbprint, tenantId, clientId, tokenEndPointUri);
                if (string.IsNullOrEmpty(_ClientAssertion))
                {
                    // CreateAssertion shows no message for an empty thumbprint.
                    if (string.IsNullOrEmpty(thumbprint))
                    {
                        MessageBox.Show(Resources.ErrorCertificateLoadFailed, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txtThumbprint.Focus();
                    }
                    return;
                }
            }
            // The grant is also taken from the combo text, compared with the localized client
            // credentials name.
            var grantName = cboOAuthLoginGrantType.SelectedItem.ToString();

            if (grantName == Resources.Text_ClientCredentialsGrantName)
            {
                // Client credentials needs no user interaction: proxy settings are applied and the
                // token endpoint is called with the secret or assertion. A non-null Item1 counts
                // as success and saves settings plus the server cache; otherwise Item2, if set,
                // supplies the error and description shown. If both are null nothing is shown.
                tokenManager.SetProxyParameters(proxyServerAddress, proxyUserName, proxyPassword);

                var responses = await tokenManager.AcquireAndStoreOAuth2TokensUsingClientCredentials(_ConfiguredUserName, _ConfiguredProtocol.ToString(), clientId,
                   clientSecret, scopes, tokenEndPointUri, _IsCertificateBasedAuthentication, _ClientAssertion);

                if (responses != null && responses.Item1 != null)
                {
                    SaveSettings(true);
                    MessageBox.Show(Resources.MessagePOP3OAuth2LoginSuccess, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (responses != null && responses.Item2 != null)
                {
                    MessageBox.Show(string.Format(Resources.ErrorMessageOAuthTokensNotRetrieved, responses.Item2.Error, responses.Item2.ErrorDescription),
                            BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                return;
            }

            // The auth code URL goes through FixTemplatedUrl with the tenant id only on this path,
            // since client credentials does not use it.
            OAuth2TokenManager.FixTemplatedUrl(tenantId, ref authCodeEndPointUrl);
            if (_AuthorizationServer != "MICROSOFT")
            {
                // A non-Microsoft server with no redirect URI gets a loopback URL with a port that
                // is free at this moment.
                if (string.IsNullOrEmpty(redirectUri))
                {
                    redirectUri = GetRedirectURIWithUnUsedPort();
                }
            }

            // New PKCE verifier for this attempt, kept in the field for the later exchange.
            _AuthorizationCodeVerifier = SecurityUtils.RandomDataBase64URI(32);

            if (_AuthorizationServer != "MICROSOFT")
            {
                // Builds the PKCE challenge as the unpadded base64url SHA-256 of the verifier and
                // opens the authorization URL in the default browser. The code comes back only as
                // text the user pastes into the result box; pressing OK then exchanges it.
                string stateValue = SecurityUtils.RandomDataBase64URI(32);
                string codeValue = SecurityUtils.Base64URLEncodeNoPadding(SecurityUtils.GetSHA256Hash(_AuthorizationCodeVerifier));
                System.Diagnostics.Process.Start($"{authCodeEndPointUrl}?response_type=code&client_id={clientId}&redirect_uri={Uri.EscapeUriString(redirectUri)}&state={stateValue}&code_challenge={codeValue}&code_challenge_method={_AuthorizationCodeChallengeMethod}&scope={scopes}");
            }
            else
            {
                // For Microsoft a separate form acquires the code; as used here, Item1 holds the
                // code and Item2 an error message. A null result, or both items empty, shows
                // nothing.
                Tuple<string, string> internalResult = new frmEditOAuth2GetAuthCode().AcquireAuthorizationCode(_AuthorizationCodeVerifier, tenantId, clientId, redirectUri, scopes, authCodeEndPointUrl);

                if (internalResult != null)
                {
                    if (!string.IsNullOrEmpty(internalResult.Item1))
                    {
                        // Exchanges the code with the same verifier and redirect URI that obtained
                        // it; success and error handling match the client credentials branch.
                        tokenManager.SetProxyParameters(proxyServerAddress, proxyUserName, proxyPassword);

                        var responses = await tokenManager.AcquireAndStoreOAuth2Tokens(_ConfiguredUserName, _ConfiguredProtocol.ToString(), clientId, clientSecret,
                            redirectUri, internalResult.Item1, _AuthorizationCodeVerifier, tokenEndPointUri, _IsCertificateBasedAuthentication, _ClientAssertion);

                        if (responses != null && responses.Item1 != null)
                        {
                            SaveSettings(true);
                            MessageBox.Show(Resources.MessagePOP3OAuth2LoginSuccess, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (responses != null && responses.Item2 != null)
                        {
                            MessageBox.Show(string.Format(Resources.ErrorMessageOAuthTokensNotRetrieved, responses.Item2.Error, responses.Item2.ErrorDescription),
                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                    else if (!string.IsNullOrEmpty(internalResult.Item2))
                    {
                        MessageBox.Show(string.Format(Resources.ErrorMessageAuthCodeNotRetrieved, internalResult.Item2), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
        }

        /// <summary>
        /// This method handles combo box selection changed event for authentication mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboAuthMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast maps index 0 to CLIENT_SECRET and 1 to CERTIFICATE_BASED, matching the
            // order the items are added. Both boxes get their cached values back; setting them
            // raises TextChanged, which stores the same values trimmed.
            _AuthenticationMode = (AuthenticationMode)comboAuthMode.SelectedIndex;
            txtThumbprint.Text = _Thumbprint;
            txtOAuthLoginClientSecret.Text = _ClientSecret;
            EnableDisableAuthModeControls();
        }

        /// <summary>
        /// This method handles cancel button for POP3 OAuth dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOAuthLoginCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without calling SaveSettings, so the public properties are not
            // refreshed from the controls.
            txtOAuthLoginConfiguredUserName.ReadOnly = false;
           DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// This method handles the OK/Save button click event and sets the configured properties to the local attributes which can be retrieved by connector UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnOAuthLoginSave_Click(object sender, EventArgs e)
        {
            //In Case of default browser, based on redirect URI, the client needs to be directed to browser to acquire the auth code and the same shall be manually set in the auth code box to acquire the access and refresh tokens
            var isSaveSettingSuccessful = true;
            // Only the non-Microsoft authorization code flow exchanges a code here, and only when
            // the pasted text contains "code=" in any letter case; otherwise no token is
            // requested.
            var authCode = txtOAuthAuthCodeResult.Text.Trim();
            if (_GrantType == GrantType.AUTHORIZATION_CODE && _AuthorizationServer != "MICROSOFT") 
            {
                if (!string.IsNullOrEmpty(authCode))
                {
                    int pos = authCode.IndexOf("code=", 0, StringComparison.OrdinalIgnoreCase);
                    if (pos != -1)//if auth code got set.
                    {
                        // Tokens are requested with the verifier, certificate flag and assertion
                        // stored by the last login click in this dialog.
                        isSaveSettingSuccessful = await GetOAuthTokensFromAuthCode();
                    }
                }
            }

            // Settings are copied to the properties even when the exchange failed, but the dialog
            // then stays open because DialogResult is not set. On success, setting DialogResult to
            // OK closes the modal dialog.
            SaveSettings();
            if (isSaveSettingSuccessful)
            {
                txtOAuthLoginConfiguredUserName.ReadOnly = false;
                DialogResult = DialogResult.OK;
            }
        }
        
        /// <summary>
        /// This method handles the help button click event and opens the Help doc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnManageAuthServersHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// This method handles text change event of thumbprint text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtThumbprint_TextChanged(object sender, EventArgs e)
        {
            // Keeps the cached thumbprint current so switching modes can restore it.
            _Thumbprint = txtThumbprint.Text.Trim();
        }

        /// <summary>
        /// This method handles text change event of client secret text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtOAuthLoginClientSecret_TextChanged(object sender, EventArgs e)
        {
            _ClientSecret = txtOAuthLoginClientSecret.Text.Trim();
        }

        /// <summary>
        /// This method has the logic to acquire an unused port
        /// </summary>
        /// <returns></returns>
        private static int GetRandomUnusedPort()
        {
            // Port 0 asks the operating system for any free loopback port; the listener is started
            // to obtain it, the port is read, and the listener is stopped so the port is released
            // for the redirect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// This method appends port retrieved from unused port to the loopback address if Redirect URI is not passed by the client
        /// </summary>
        /// <returns></returns>
        private static string GetRedirectURIWithUnUsedPort()
        {
            // Example: a free port of 50123 gives an http URL on the IPv4 loopback address ending
            // in ":50123/".
            return $"http://{IPAddress.Loopback}:{GetRandomUnusedPort()}/";
        }

        /// <summary>
        /// This method creates a signed JWT for the Client Assertion which is sent with the Token Request. 
        /// The assertion is signed with the certificate identified by the thumbprint configured in the configuration connector UI.
        /// </summary>
        /// <param name="thumbprint"></param>
        /// <param name="tenantId"></param>
        /// <param name="clientId"></param>
        /// <param name="tokenEndPointUrl"></param>
        /// <returns></returns>
        private string CreateAssertion(string thumbprint, string tenantId, string clientId, string tokenEndPointUrl)
        {
            // Returns an empty string on every failure. An empty thumbprint returns empty with no
            // message; a certificate that is not found shows a load-failed message; exceptions
            // show their message, and only the cryptographic case focuses the thumbprint box.
            string assertion = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(thumbprint))
                {
                    X509Certificate2 certificate = SecurityUtils.LoadCertificate(thumbprint);
                    if (certificate != null)
                    {
                        // The assertion is signed with the certificate found by the thumbprint,
                        // for the given tenant, client and token URL.
                        assertion = SecurityUtils.GetSignedClientAssertion(certificate, tenantId, clientId, tokenEndPointUrl);
                    }
                    else
                    {
                        MessageBox.Show(Resources.ErrorCertificateLoadFailed, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return string.Empty;
                    }
                }
            }
            catch (CryptographicException ce)
            {
                MessageBox.Show(Resources.ErrorCertificateLoadException + " - " + ce.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtThumbprint.Focus();
                return string.Empty;
            }
            catch (System.Security.SecurityException se)
            {
                MessageBox.Show(Resources.ErrorCertificateLoadException + " - " + se.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return string.Empty;
            }
            catch (ArgumentException ae)
            {
                MessageBox.Show(Resources.ErrorCertificateLoadException + " - " + ae.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return string.Empty;
            }
            catch (Exception e)
            {
                MessageBox.Show(Resources.ErrorCertificateLoadException + " - " + e.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return string.Empty;
            }
            return assertion;
        }

        private async Task<bool> GetOAuthTokensFromAuthCode()
        {
            // Re-reads and re-validates the current control values, since they may have changed
            // after the login click. Returns true only when the token response's Item1 is set; any
            // exception is shown in a message box and yields false.
            bool gotTokens = false;
            try
            {
                var tenantId = txtOAuthLoginTenantId.Text.Trim();
                var clientId = txtOAuthLoginClientId.Text.Trim();
                var clientSecret = txtOAuthLoginClientSecret.Text.Trim();
                var redirectUri = txtOAuthLoginRedirectUri.Text.Trim();
                var authCodeEndPointUrl = txtOAuthLoginAuthCodeUrl.Text.Trim();
                var tokenEndPointUri = txtOAuthLoginTokenUrl.Text.Trim();
                var proxyServerAddress = txtOAuthLoginProxyServerAddress.Text.Trim();
                var proxyUserName = txtOAuthLoginProxyUsername.Text.Trim();
                var proxyPassword = txtOAuthLoginProxyPassword.Text.Trim();
                var thumbprint = txtThumbprint.Text.Trim();
                var authCode = txtOAuthAuthCodeResult.Text.Trim();

                if (!ValidateInputs(tenantId, clientId, clientSecret, redirectUri, authCodeEndPointUrl, tokenEndPointUri, proxyServerAddress))
                    return false;

                OAuth2TokenManager.FixTemplatedUrl(tenantId, ref tokenEndPointUri);
                OAuth2TokenManager tokenManager = new OAuth2TokenManager();

                tokenManager.SetProxyParameters(proxyServerAddress, proxyUserName, proxyPassword);
                // The redirect URI is escaped here with the same call used for the browser
                // request, so both requests carry the same value.
                var responses = await tokenManager.AcquireAndStoreOAuth2Tokens(_ConfiguredUserName, _ConfiguredProtocol.ToString(), clientId, clientSecret,
                    Uri.EscapeUriString(redirectUri), authCode, _AuthorizationCodeVerifier, tokenEndPointUri, _IsCertificateBasedAuthentication, _ClientAssertion);

                if (responses != null && responses.Item1 != null)
                {
                    // Success saves with the server cache, as the login paths do.
                    SaveSettings(true);
                    MessageBox.Show(Resources.MessagePOP3OAuth2LoginSuccess, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    gotTokens = true;
                }
                else if (responses != null && responses.Item2 != null)
                {
                    MessageBox.Show(string.Format(Resources.ErrorMessageOAuthTokensNotRetrieved, responses.Item2.Error, responses.Item2.ErrorDescription),
                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch(Exception exc)
            {
                MessageBox.Show($"Exception raised inside GetOAuthTokensFromAuthCode. Exception message is: {exc.Message.ToString()}.");
            }
            return gotTokens;
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns the tool tip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// comboAuthMode and cboOAuthLoginGrantType receive plain string items here, which the
        /// Initialize methods clear and replace with ComboItem entries. The cancel button has
        /// DialogResult Cancel and is the form's CancelButton, so Esc closes the dialog as
        /// cancelled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditOAuthLogin));
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnOAuthLoginHelp = new System.Windows.Forms.Button();
            this.grpOAuthLogin = new System.Windows.Forms.GroupBox();
            this.grpAuthMode = new System.Windows.Forms.GroupBox();
            this.txtOAuthLoginClientSecret = new System.Windows.Forms.TextBox();
            this.txtThumbprint = new System.Windows.Forms.TextBox();
            this.lblThumbprint = new System.Windows.Forms.Label();
            this.comboAuthMode = new System.Windows.Forms.ComboBox();
            this.lblOAuthLoginClientSecret = new System.Windows.Forms.Label();
            this.lblAuthMode = new System.Windows.Forms.Label();
            this.grpOAuthLoginInputParams = new System.Windows.Forms.GroupBox();
            this.lblOAuthAuthCodeResult = new System.Windows.Forms.Label();
            this.txtOAuthAuthCodeResult = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginRedirectUri = new System.Windows.Forms.Label();
            this.lblOAuthLoginClientId = new System.Windows.Forms.Label();
            this.txtOAuthLoginScopes = new System.Windows.Forms.TextBox();
            this.txtOAuthLoginRedirectUri = new System.Windows.Forms.TextBox();
            this.txtOAuthLoginClientId = new System.Windows.Forms.TextBox();
            this.txtOAuthLoginTenantId = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginTenantId = new System.Windows.Forms.Label();
            this.btnOAuthLoginManageAuthServers = new System.Windows.Forms.Button();
            this.txtOAuthLoginTokenUrl = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginAuthCodeUrl = new System.Windows.Forms.Label();
            this.txtOAuthLoginAuthCodeUrl = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginTokenUrl = new System.Windows.Forms.Label();
            this.lblOAuthLoginScopes = new System.Windows.Forms.Label();
            this.lblOAuthLoginGrantType = new System.Windows.Forms.Label();
            this.cboOAuthLoginGrantType = new System.Windows.Forms.ComboBox();
            this.cboAuthLoginAuthServer = new System.Windows.Forms.ComboBox();
            this.lblOAuthLoginAuthServer = new System.Windows.Forms.Label();
            this.grpOAuthLoginPreConfiguredValues = new System.Windows.Forms.GroupBox();
            this.txtOAuthLoginConfiguredUserName = new System.Windows.Forms.TextBox();
            this.txtOAuthLoginConfiguredProtocol = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginConfiguredProtocol = new System.Windows.Forms.Label();
            this.lblOAuthLoginConfiguredUserName = new System.Windows.Forms.Label();
            this.grpOAuthLoginConfigureProxySettings = new System.Windows.Forms.GroupBox();
            this.txtOAuthLoginProxyPassword = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginProxyPassword = new System.Windows.Forms.Label();
            this.lblOAuthLoginProxyServerAddress = new System.Windows.Forms.Label();
            this.txtOAuthLoginProxyServerAddress = new System.Windows.Forms.TextBox();
            this.lblOAuthLoginProxyUsername = new System.Windows.Forms.Label();
            this.txtOAuthLoginProxyUsername = new System.Windows.Forms.TextBox();
            this.btnOAuthLoginCancel = new System.Windows.Forms.Button();
            this.btnOAuthLoginOK = new System.Windows.Forms.Button();
            this.btnOAuthLoginLogin = new System.Windows.Forms.Button();
            this.grpOAuthLogin.SuspendLayout();
            this.grpAuthMode.SuspendLayout();
            this.grpOAuthLoginInputParams.SuspendLayout();
            this.grpOAuthLoginPreConfiguredValues.SuspendLayout();
            this.grpOAuthLoginConfigureProxySettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboProtocol
            // 
            this.cboProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProtocol.FormattingEnabled = true;
            resources.ApplyResources(this.cboProtocol, "cboProtocol");
            this.cboProtocol.Name = "cboProtocol";
            // 
            // btnOAuthLoginHelp
            // 
            resources.ApplyResources(this.btnOAuthLoginHelp, "btnOAuthLoginHelp");
            this.btnOAuthLoginHelp.Name = "btnOAuthLoginHelp";
            this.btnOAuthLoginHelp.UseVisualStyleBackColor = true;
            this.btnOAuthLoginHelp.Click += new System.EventHandler(this.btnManageAuthServersHelp_Click);
            // 
            // grpOAuthLogin
            // 
            this.grpOAuthLogin.Controls.Add(this.grpAuthMode);
            this.grpOAuthLogin.Controls.Add(this.grpOAuthLoginInputParams);
            this.grpOAuthLogin.Controls.Add(this.grpOAuthLoginPreConfiguredValues);
            this.grpOAuthLogin.Controls.Add(this.grpOAuthLoginConfigureProxySettings);
            resources.ApplyResources(this.grpOAuthLogin, "grpOAuthLogin");
            this.grpOAuthLogin.Name = "grpOAuthLogin";
            this.grpOAuthLogin.TabStop = false;
            // 
            // grpAuthMode
            // 
            this.grpAuthMode.Controls.Add(this.txtOAuthLoginClientSecret);
            this.grpAuthMode.Controls.Add(this.txtThumbprint);
            this.grpAuthMode.Controls.Add(this.lblThumbprint);
            this.grpAuthMode.Controls.Add(this.comboAuthMode);
            this.grpAuthMode.Controls.Add(this.lblOAuthLoginClientSecret);
            this.grpAuthMode.Controls.Add(this.lblAuthMode);
            resources.ApplyResources(this.grpAuthMode, "grpAuthMode");
            this.grpAuthMode.Name = "grpAuthMode";
            this.grpAuthMode.TabStop = false;
            // 
            // txtOAuthLoginClientSecret
            // 
            resources.ApplyResources(this.txtOAuthLoginClientSecret, "txtOAuthLoginClientSecret");
            this.txtOAuthLoginClientSecret.Name = "txtOAuthLoginClientSecret";
            this.txtOAuthLoginClientSecret.TextChanged += new System.EventHandler(this.txtOAuthLoginClientSecret_TextChanged);
            // 
            // txtThumbprint
            // 
            resources.ApplyResources(this.txtThumbprint, "txtThumbprint");
            this.txtThumbprint.Name = "txtThumbprint";
            this.txtThumbprint.TextChanged += new System.EventHandler(this.txtThumbprint_TextChanged);
            // 
            // lblThumbprint
            // 
            resources.ApplyResources(this.lblThumbprint, "lblThumbprint");
            this.lblThumbprint.Name = "lblThumbprint";
            // 
            // comboAuthMode
            // 
            this.comboAuthMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAuthMode.FormattingEnabled = true;
            this.comboAuthMode.Items.AddRange(new object[] {
            resources.GetString("comboAuthMode.Items"),
            resources.GetString("comboAuthMode.Items1")});
            resources.ApplyResources(this.comboAuthMode, "comboAuthMode");
            this.comboAuthMode.Name = "comboAuthMode";
            this.comboAuthMode.SelectedIndexChanged += new System.EventHandler(this.comboAuthMode_SelectedIndexChanged);
            // 
            // lblOAuthLoginClientSecret
            // 
            resources.ApplyResources(this.lblOAuthLoginClientSecret, "lblOAuthLoginClientSecret");
            this.lblOAuthLoginClientSecret.Name = "lblOAuthLoginClientSecret";
            // 
            // lblAuthMode
            // 
            resources.ApplyResources(this.lblAuthMode, "lblAuthMode");
            this.lblAuthMode.Name = "lblAuthMode";
            // 
            // grpOAuthLoginInputParams
            // 
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthAuthCodeResult);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthAuthCodeResult);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginRedirectUri);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginClientId);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthLoginScopes);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthLoginRedirectUri);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthLoginClientId);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthLoginTenantId);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginTenantId);
            this.grpOAuthLoginInputParams.Controls.Add(this.btnOAuthLoginManageAuthServers);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthLoginTokenUrl);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginAuthCodeUrl);
            this.grpOAuthLoginInputParams.Controls.Add(this.txtOAuthLoginAuthCodeUrl);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginTokenUrl);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginScopes);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginGrantType);
            this.grpOAuthLoginInputParams.Controls.Add(this.cboOAuthLoginGrantType);
            this.grpOAuthLoginInputParams.Controls.Add(this.cboAuthLoginAuthServer);
            this.grpOAuthLoginInputParams.Controls.Add(this.lblOAuthLoginAuthServer);
            resources.ApplyResources(this.grpOAuthLoginInputParams, "grpOAuthLoginInputParams");
            this.grpOAuthLoginInputParams.Name = "grpOAuthLoginInputParams";
            this.grpOAuthLoginInputParams.TabStop = false;
            // 
            // lblOAuthAuthCodeResult
            // 
            resources.ApplyResources(this.lblOAuthAuthCodeResult, "lblOAuthAuthCodeResult");
            this.lblOAuthAuthCodeResult.Name = "lblOAuthAuthCodeResult";
            // 
            // txtOAuthAuthCodeResult
            // 
            resources.ApplyResources(this.txtOAuthAuthCodeResult, "txtOAuthAuthCodeResult");
            this.txtOAuthAuthCodeResult.Name = "txtOAuthAuthCodeResult";
            // 
            // lblOAuthLoginRedirectUri
            // 
            resources.ApplyResources(this.lblOAuthLoginRedirectUri, "lblOAuthLoginRedirectUri");
            this.lblOAuthLoginRedirectUri.Name = "lblOAuthLoginRedirectUri";
            // 
            // lblOAuthLoginClientId
            // 
            resources.ApplyResources(this.lblOAuthLoginClientId, "lblOAuthLoginClientId");
            this.lblOAuthLoginClientId.Name = "lblOAuthLoginClientId";
            // 
            // txtOAuthLoginScopes
            // 
            resources.ApplyResources(this.txtOAuthLoginScopes, "txtOAuthLoginScopes");
            this.txtOAuthLoginScopes.Name = "txtOAuthLoginScopes";
            // 
            // txtOAuthLoginRedirectUri
            // 
            resources.ApplyResources(this.txtOAuthLoginRedirectUri, "txtOAuthLoginRedirectUri");
            this.txtOAuthLoginRedirectUri.Name = "txtOAuthLoginRedirectUri";
            // 
            // txtOAuthLoginClientId
            // 
            resources.ApplyResources(this.txtOAuthLoginClientId, "txtOAuthLoginClientId");
            this.txtOAuthLoginClientId.Name = "txtOAuthLoginClientId";
            // 
            // txtOAuthLoginTenantId
            // 
            resources.ApplyResources(this.txtOAuthLoginTenantId, "txtOAuthLoginTenantId");
            this.txtOAuthLoginTenantId.Name = "txtOAuthLoginTenantId";
            // 
            // lblOAuthLoginTenantId
            // 
            resources.ApplyResources(this.lblOAuthLoginTenantId, "lblOAuthLoginTenantId");
            this.lblOAuthLoginTenantId.Name = "lblOAuthLoginTenantId";
            // 
            // btnOAuthLoginManageAuthServers
            // 
            resources.ApplyResources(this.btnOAuthLoginManageAuthServers, "btnOAuthLoginManageAuthServers");
            this.btnOAuthLoginManageAuthServers.Name = "btnOAuthLoginManageAuthServers";
            this.btnOAuthLoginManageAuthServers.UseVisualStyleBackColor = true;
            this.btnOAuthLoginManageAuthServers.Click += new System.EventHandler(this.btnOAuthLoginManageAuthServers_Click);
            // 
            // txtOAuthLoginTokenUrl
            // 
            resources.ApplyResources(this.txtOAuthLoginTokenUrl, "txtOAuthLoginTokenUrl");
            this.txtOAuthLoginTokenUrl.Name = "txtOAuthLoginTokenUrl";
            // 
            // lblOAuthLoginAuthCodeUrl
            // 
            resources.ApplyResources(this.lblOAuthLoginAuthCodeUrl, "lblOAuthLoginAuthCodeUrl");
            this.lblOAuthLoginAuthCodeUrl.Name = "lblOAuthLoginAuthCodeUrl";
            // 
            // txtOAuthLoginAuthCodeUrl
            // 
            resources.ApplyResources(this.txtOAuthLoginAuthCodeUrl, "txtOAuthLoginAuthCodeUrl");
            this.txtOAuthLoginAuthCodeUrl.Name = "txtOAuthLoginAuthCodeUrl";
            // 
            // lblOAuthLoginTokenUrl
            // 
            resources.ApplyResources(this.lblOAuthLoginTokenUrl, "lblOAuthLoginTokenUrl");
            this.lblOAuthLoginTokenUrl.Name = "lblOAuthLoginTokenUrl";
            // 
            // lblOAuthLoginScopes
            // 
            resources.ApplyResources(this.lblOAuthLoginScopes, "lblOAuthLoginScopes");
            this.lblOAuthLoginScopes.Name = "lblOAuthLoginScopes";
            // 
            // lblOAuthLoginGrantType
            // 
            resources.ApplyResources(this.lblOAuthLoginGrantType, "lblOAuthLoginGrantType");
            this.lblOAuthLoginGrantType.Name = "lblOAuthLoginGrantType";
            // 
            // cboOAuthLoginGrantType
            // 
            this.cboOAuthLoginGrantType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOAuthLoginGrantType.FormattingEnabled = true;
            resources.ApplyResources(this.cboOAuthLoginGrantType, "cboOAuthLoginGrantType");
            this.cboOAuthLoginGrantType.Items.AddRange(new object[] {
            resources.GetString("cboOAuthLoginGrantType.Items"),
            resources.GetString("cboOAuthLoginGrantType.Items1")});
            this.cboOAuthLoginGrantType.Name = "cboOAuthLoginGrantType";
            this.cboOAuthLoginGrantType.SelectedIndexChanged += new System.EventHandler(this.cboOAuthLoginGrantType_SelectedIndexChanged);
            // 
            // cboAuthLoginAuthServer
            // 
            this.cboAuthLoginAuthServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAuthLoginAuthServer.FormattingEnabled = true;
            resources.ApplyResources(this.cboAuthLoginAuthServer, "cboAuthLoginAuthServer");
            this.cboAuthLoginAuthServer.Name = "cboAuthLoginAuthServer";
            this.cboAuthLoginAuthServer.SelectedIndexChanged += new System.EventHandler(this.cboAuthLoginAuthServer_SelectedIndexChanged);
            // 
            // lblOAuthLoginAuthServer
            // 
            resources.ApplyResources(this.lblOAuthLoginAuthServer, "lblOAuthLoginAuthServer");
            this.lblOAuthLoginAuthServer.Name = "lblOAuthLoginAuthServer";
            // 
            // grpOAuthLoginPreConfiguredValues
            // 
            this.grpOAuthLoginPreConfiguredValues.Controls.Add(this.txtOAuthLoginConfiguredUserName);
            this.grpOAuthLoginPreConfiguredValues.Controls.Add(this.txtOAuthLoginConfiguredProtocol);
            this.grpOAuthLoginPreConfiguredValues.Controls.Add(this.lblOAuthLoginConfiguredProtocol);
            this.grpOAuthLoginPreConfiguredValues.Controls.Add(this.lblOAuthLoginConfiguredUserName);
            resources.ApplyResources(this.grpOAuthLoginPreConfiguredValues, "grpOAuthLoginPreConfiguredValues");
            this.grpOAuthLoginPreConfiguredValues.Name = "grpOAuthLoginPreConfiguredValues";
            this.grpOAuthLoginPreConfiguredValues.TabStop = false;
            // 
            // txtOAuthLoginConfiguredUserName
            // 
            resources.ApplyResources(this.txtOAuthLoginConfiguredUserName, "txtOAuthLoginConfiguredUserName");
            this.txtOAuthLoginConfiguredUserName.Name = "txtOAuthLoginConfiguredUserName";
            this.txtOAuthLoginConfiguredUserName.TabStop = false;
            // 
            // txtOAuthLoginConfiguredProtocol
            // 
            resources.ApplyResources(this.txtOAuthLoginConfiguredProtocol, "txtOAuthLoginConfiguredProtocol");
            this.txtOAuthLoginConfiguredProtocol.Name = "txtOAuthLoginConfiguredProtocol";
            this.txtOAuthLoginConfiguredProtocol.TabStop = false;
            // 
            // lblOAuthLoginConfiguredProtocol
            // 
            resources.ApplyResources(this.lblOAuthLoginConfiguredProtocol, "lblOAuthLoginConfiguredProtocol");
            this.lblOAuthLoginConfiguredProtocol.Name = "lblOAuthLoginConfiguredProtocol";
            // 
            // lblOAuthLoginConfiguredUserName
            // 
            resources.ApplyResources(this.lblOAuthLoginConfiguredUserName, "lblOAuthLoginConfiguredUserName");
            this.lblOAuthLoginConfiguredUserName.Name = "lblOAuthLoginConfiguredUserName";
            // 
            // grpOAuthLoginConfigureProxySettings
            // 
            this.grpOAuthLoginConfigureProxySettings.Controls.Add(this.txtOAuthLoginProxyPassword);
            this.grpOAuthLoginConfigureProxySettings.Controls.Add(this.lblOAuthLoginProxyPassword);
            this.grpOAuthLoginConfigureProxySettings.Controls.Add(this.lblOAuthLoginProxyServerAddress);
            this.grpOAuthLoginConfigureProxySettings.Controls.Add(this.txtOAuthLoginProxyServerAddress);
            this.grpOAuthLoginConfigureProxySettings.Controls.Add(this.lblOAuthLoginProxyUsername);
            this.grpOAuthLoginConfigureProxySettings.Controls.Add(this.txtOAuthLoginProxyUsername);
            resources.ApplyResources(this.grpOAuthLoginConfigureProxySettings, "grpOAuthLoginConfigureProxySettings");
            this.grpOAuthLoginConfigureProxySettings.Name = "grpOAuthLoginConfigureProxySettings";
            this.grpOAuthLoginConfigureProxySettings.TabStop = false;
            // 
            // txtOAuthLoginProxyPassword
            // 
            resources.ApplyResources(this.txtOAuthLoginProxyPassword, "txtOAuthLoginProxyPassword");
            this.txtOAuthLoginProxyPassword.Name = "txtOAuthLoginProxyPassword";
            // 
            // lblOAuthLoginProxyPassword
            // 
            resources.ApplyResources(this.lblOAuthLoginProxyPassword, "lblOAuthLoginProxyPassword");
            this.lblOAuthLoginProxyPassword.Name = "lblOAuthLoginProxyPassword";
            // 
            // lblOAuthLoginProxyServerAddress
            // 
            resources.ApplyResources(this.lblOAuthLoginProxyServerAddress, "lblOAuthLoginProxyServerAddress");
            this.lblOAuthLoginProxyServerAddress.Name = "lblOAuthLoginProxyServerAddress";
            // 
            // txtOAuthLoginProxyServerAddress
            // 
            resources.ApplyResources(this.txtOAuthLoginProxyServerAddress, "txtOAuthLoginProxyServerAddress");
            this.txtOAuthLoginProxyServerAddress.Name = "txtOAuthLoginProxyServerAddress";
            // 
            // lblOAuthLoginProxyUsername
            // 
            resources.ApplyResources(this.lblOAuthLoginProxyUsername, "lblOAuthLoginProxyUsername");
            this.lblOAuthLoginProxyUsername.Name = "lblOAuthLoginProxyUsername";
            // 
            // txtOAuthLoginProxyUsername
            // 
            resources.ApplyResources(this.txtOAuthLoginProxyUsername, "txtOAuthLoginProxyUsername");
            this.txtOAuthLoginProxyUsername.Name = "txtOAuthLoginProxyUsername";
            // 
            // btnOAuthLoginCancel
            // 
            this.btnOAuthLoginCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOAuthLoginCancel, "btnOAuthLoginCancel");
            this.btnOAuthLoginCancel.Name = "btnOAuthLoginCancel";
            this.btnOAuthLoginCancel.UseVisualStyleBackColor = true;
            this.btnOAuthLoginCancel.Click += new System.EventHandler(this.btnOAuthLoginCancel_Click);
            // 
            // btnOAuthLoginOK
            // 
            resources.ApplyResources(this.btnOAuthLoginOK, "btnOAuthLoginOK");
            this.btnOAuthLoginOK.Name = "btnOAuthLoginOK";
            this.btnOAuthLoginOK.UseVisualStyleBackColor = true;
            this.btnOAuthLoginOK.Click += new System.EventHandler(this.btnOAuthLoginSave_Click);
            // 
            // btnOAuthLoginLogin
            // 
            resources.ApplyResources(this.btnOAuthLoginLogin, "btnOAuthLoginLogin");
            this.btnOAuthLoginLogin.Name = "btnOAuthLoginLogin";
            this.btnOAuthLoginLogin.UseVisualStyleBackColor = true;
            this.btnOAuthLoginLogin.Click += new System.EventHandler(this.btnOAuthLoginLogin_Click);
            // 
            // frmEditOAuthLogin
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOAuthLoginCancel;
            this.Controls.Add(this.btnOAuthLoginHelp);
            this.Controls.Add(this.grpOAuthLogin);
            this.Controls.Add(this.btnOAuthLoginCancel);
            this.Controls.Add(this.btnOAuthLoginOK);
            this.Controls.Add(this.btnOAuthLoginLogin);
            this.Controls.Add(this.cboProtocol);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmEditOAuthLogin";
            this.ShowInTaskbar = false;
            this.grpOAuthLogin.ResumeLayout(false);
            this.grpAuthMode.ResumeLayout(false);
            this.grpAuthMode.PerformLayout();
            this.grpOAuthLoginInputParams.ResumeLayout(false);
            this.grpOAuthLoginInputParams.PerformLayout();
            this.grpOAuthLoginPreConfiguredValues.ResumeLayout(false);
            this.grpOAuthLoginPreConfiguredValues.PerformLayout();
            this.grpOAuthLoginConfigureProxySettings.ResumeLayout(false);
            this.grpOAuthLoginConfigureProxySettings.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Names must equal the keys stored in the grant combo, because GetSelectedGrant and the
        /// grant handler parse those keys with Enum.Parse.
        /// </summary>
        public enum GrantType { ROPC, AUTHORIZATION_CODE, CLIENT_CREDENTIALS };
        /// <summary>
        /// Member order matters: comboAuthMode_SelectedIndexChanged casts the selected index, so
        /// CLIENT_SECRET must stay 0 and CERTIFICATE_BASED 1 to match the item order.
        /// </summary>
        public enum AuthenticationMode { CLIENT_SECRET, CERTIFICATE_BASED};
    }
}
