namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;

    /// <summary>
    /// Modal sign-in window that runs on its own STA thread. It closes itself when the browser
    /// reaches the redirect URI or the error page, leaving the code, state or error in fields.
    /// </summary>
    public class frmEditOAuth2GetAuthCode : Form
    {
        //Initialize required Components
        private System.ComponentModel.IContainer components = null;
        private WebView2 webViewLogin;

        private const string _AuthorizationCodeChallengeMethod = "S256";
        private string _AuthorizationURI                       = string.Empty;
        private string _RedirectUri                            = string.Empty;
        private string _AuthorizationCode                      = string.Empty;
        private string _AuthorizationStateReceived             = string.Empty;
        private string _Error                                  = string.Empty;
        private string _ErrorPath                              = "/err.srf";
        
        // Initialize a new instance of the "frmEditOAuth2GetAuthCode" class.
        public frmEditOAuth2GetAuthCode()
        {
        }

        /// <summary>
        /// Parse the given query string and return the dictionary with the name/value pairs.
        /// </summary>
        /// <param name="queryString">Query string containing name/value pairs.</param>
        /// <param name="delimeters">Delimiters used to separate the name/value pair</param>
        /// <returns>The Dictionary<string, string> with the given name/value pair query string.</returns>
        private Dictionary<string, string> ParseQueryString(string queryString, char[] delimeters)
        {
            Dictionary<string, string> nvc = new Dictionary<string, string>();

            // A segment without '=' gets an empty value; a repeated name keeps its last value.
            // Only the text between the first and second '=' is kept as the value.
            foreach (string segment in queryString.Split(delimeters, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nameValuePairs = segment.Split('=');
                nvc[nameValuePairs[0]] = nameValuePairs.Length > 1 ? nameValuePairs[1] : string.Empty;
            }
            return nvc;
        }

        /// <summary>
        /// Intercepts the System Navigation action after the Load action is completed & decides what to do with the processed HTML Web Form
        /// </summary>
        /// <param name="sender">A reference to the control/object that raised the event.</param>
        /// <param name="e">The event data associated with the event.</param>
        private void WebViewControl_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (webViewLogin != null && webViewLogin.CoreWebView2 != null)
            {
                String queryString = webViewLogin.Source.Query;
                String absoluteUri = webViewLogin.Source.AbsoluteUri;

                Dictionary<string, string> qscoll = null;

                // Extract the code and state and also error
                if (!string.IsNullOrEmpty(queryString))
                {
                    // Both '?' and '&' separate pairs, so the leading '?' of Uri.Query yields no
                    // empty name.
                    qscoll = ParseQueryString(queryString, new char[] { '&', '?' });
                }

                //Parse the Redirect URI
                if (!string.IsNullOrEmpty(absoluteUri) && absoluteUri.IndexOf(_RedirectUri, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // Code and state are both needed. The caller compares the state with the one
                    // it sent.
                    if (qscoll != null && qscoll.ContainsKey("code") && qscoll.ContainsKey("state"))
                    {
                        _AuthorizationCode          = qscoll["code"];
                        _AuthorizationStateReceived = qscoll["state"];
                    }
                    else if (qscoll != null)
                    {
                        if (qscoll.ContainsKey("error") || qscoll.ContainsKey("error_description"))
                        {
                            if (qscoll.ContainsKey("error"))
                            {
                                _Error = $"Error code: {WebUtility.UrlDecode(qscoll["error"])}";
                            }
                            if (qscoll.ContainsKey("error_description"))
                            {
                                _Error += $"\r\nError description: {OAuth2TokenManager.ExtractAzureExactError(WebUtility.UrlDecode(qscoll["error_description"]))}";
                            }
                        }
                    }
                    Close();
                } 
                else if (absoluteUri.IndexOf(_ErrorPath, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    if (qscoll != null && (qscoll.ContainsKey("error") || qscoll.ContainsKey("error_description")))
                    {
                        if (qscoll.ContainsKey("error"))
                        {
                            _Error = $"Error code: {WebUtility.UrlDecode(qscoll["error"])}";
                        }
                        if (qscoll.ContainsKey("error_description"))
                        {
                            _Error += $"\r\nError description: {OAuth2TokenManager.ExtractAzureExactError(WebUtility.UrlDecode(qscoll["error_description"]))}";
                        }
                    }
                    Close();
                }
            }
        }

        /// <summary>
        /// Loads & runs the given HTML Form Page source & waits for return
        /// </summary>
        private async void InitializeAsync()
        {
            try
            {
                //one instance of webveiw2 runtime supports multiple browser features in single process,sharing cache, cookies, UserData ..
                string browserPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "KC Plug-In");
                // A fixed user data folder under local application data is shared by every
                // instance of this window.
                CoreWebView2Environment environment = await CoreWebView2Environment.CreateAsync(null, browserPath);

                await webViewLogin.EnsureCoreWebView2Async(environment);
                // The handler is attached before Source is set so that the first navigation is
                // also seen.
                webViewLogin.NavigationCompleted += new EventHandler<CoreWebView2NavigationCompletedEventArgs>(WebViewControl_NavigationCompleted);

                webViewLogin.Source = new System.Uri(_AuthorizationURI);

                await webViewLogin.CoreWebView2.CallDevToolsProtocolMethodAsync( "Network.clearBrowserCookies", "{}" );

                webViewLogin.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
                webViewLogin.CoreWebView2.Settings.AreDevToolsEnabled               = false;
                webViewLogin.CoreWebView2.Settings.AreDefaultContextMenusEnabled    = false;
                webViewLogin.CoreWebView2.Settings.IsScriptEnabled                  = true;
                webViewLogin.CoreWebView2.Settings.IsZoomControlEnabled             = false;
            }
            catch (Exception ex) 
            {
                _Error = ex.Message;
                // Defer the close until the message loop runs so the form is shown first.
                await System.Threading.Tasks.Task.Yield();
                Close();
            }
        }

        /// <summary>
        /// Invokes the Form Login Thread
        /// </summary>
        [STAThread]
        private void GetAuthorizationCodeThread()
        {
            // Sets the TLS versions for the whole process, not just this window.
            System.Net.ServicePointManager.SecurityProtocol  = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            InitializeComponent();
            // Its awaits resume on this thread's message loop, which only starts with
            // Application.Run below.
            InitializeAsync();

            System.Windows.Forms.Application.EnableVisualStyles();
            // Blocks until the window closes, which lets the Join in AcquireAuthorizationCode
            // return.
            System.Windows.Forms.Application.Run(this);
        }

        /// <summary>
        ///  Gets the authorization code 
        /// </summary>
        /// <param name="authorizationCodeVerifier">Authorization code verifier from the OAuth Authorize API (Challenge request) </param>
        /// <param name="tenantId">Tenant ID of the OAuth 2 Sever </param>
        /// <param name="clientId">Client ID of the OAUth2 Server configured App/client </param>
        /// <param name="redirectUri">Redirect URI after authorizationendpoint returns from the server</param>
        /// <param name="scopes">Scope of the Endpoint</param>
        /// <param name="authorizationEndPointUri">Login/Authorzation EndPoint</param>
        /// <returns>The Tuple[Authorization code (Failure return empty), Error Message (Success returns empty)]</returns>
        public Tuple<string, string> AcquireAuthorizationCode(string authorizationCodeVerifier, string tenantId, string clientId, string redirectUri, string scopes, string authorizationEndPointUri)
        {
            _AuthorizationURI              = string.Empty;
            _AuthorizationCode             = string.Empty;
            _AuthorizationStateReceived    = string.Empty;
            _RedirectUri                   = redirectUri;

            string error                   = string.Empty;
            string code                    = string.Empty;

            try
            {
                string        state        = SecurityUtils.RandomDataBase64URI(32);
                // S256 means the challenge is the SHA-256 of the verifier, base64url without
                // padding. The later token request must send the same verifier.
                string        codeChallenge= SecurityUtils.Base64URLEncodeNoPadding(SecurityUtils.GetSHA256Hash(authorizationCodeVerifier));

                // Only the redirect URI is escaped here. The other values are inserted as given.
                _AuthorizationURI          = string.Format("{0}?response_type=code&client_id={1}&redirect_uri={2}&state={3}&code_challenge={4}&code_challenge_method={5}&scope={6}", authorizationEndPointUri, clientId, Uri.EscapeDataString(redirectUri), state, codeChallenge, _AuthorizationCodeChallengeMethod, scopes);

                // Launch the Login FORM
                Thread FormThread          = new Thread(new ThreadStart(GetAuthorizationCodeThread));
                // WebView2 and Windows Forms need a single-threaded apartment, which is why the
                // window gets its own thread.
                FormThread.SetApartmentState(ApartmentState.STA);
                FormThread.Start();

                // Wait until thread completes
                FormThread.Join();

                // A code is returned only when the state sent back equals the random state sent,
                // so a reply to some other request is rejected.
                if (!string.IsNullOrEmpty(_AuthorizationCode) && state.Equals(_AuthorizationStateReceived))
                {
                    code = _AuthorizationCode;
                }
                else
                {
                    error = _Error;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            // Exactly one of the two values is filled: the code on success, otherwise the error
            // text.
            return new Tuple<string, string>(code, error);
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
            this.webViewLogin                              = new WebView2();

            ((System.ComponentModel.ISupportInitialize)(this.webViewLogin)).BeginInit();
            this.SuspendLayout();

            this.webViewLogin.CreationProperties = null;

            this.webViewLogin.DefaultBackgroundColor = Color.White;
            this.webViewLogin.Location = new Point(0, -1);
            this.webViewLogin.Name     = "webViewLogin";
            this.webViewLogin.Size     = new Size(669, 588);
            this.webViewLogin.TabIndex = 0;
            this.webViewLogin.ZoomFactor = 1D;

            this.AutoScaleDimensions       = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode             = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize                = new System.Drawing.Size(668, 586);
            this.Controls.Add(this.webViewLogin);

            this.FormBorderStyle           = FormBorderStyle.Fixed3D;
            this.MaximizeBox               = false;
            this.MinimizeBox               = false;
            this.Name                      ="frmEditOAuth2GetAuthCode";
            this.ShowIcon                  = false;
            this.ShowInTaskbar             = false;
            this.SizeGripStyle             = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition             = FormStartPosition.CenterScreen;

            ((System.ComponentModel.ISupportInitialize)(this.webViewLogin)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
