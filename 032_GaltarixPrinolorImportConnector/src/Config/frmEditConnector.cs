/*
 * Edits one connection in a two-tab dialog and writes the entered values back into the connection
 * object passed in. On load the form sets its texts, fills the fields from that object and the
 * destination list from the overall configuration, then starts change tracking. Saving runs
 * PrepareConfiguration to copy the fields into the object, then IsValidForm to check name and URL
 * uniqueness, URL form and the registry's validator before closing with OK. Virtual Child hooks
 * let subclasses add their own steps at fixed points. The form also sets the process-wide TLS
 * protocols and certificate callback, which read two static fields kept in step with the URL box
 * and the verify check box.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmEditConnector : Form, IUpdateConnection
    {
        /// <summary>
        /// One logger shared by all instances and by the static certificate callback, which has no
        /// instance to log through.
        /// </summary>
        protected static Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditConnector));

        /// <summary>
        /// Working copy of the edited connection. PrepareConfiguration writes the field values into
        /// it in place, so the caller's object changes even before validation passes.
        /// </summary>
        protected ConnectionConfig _connectionConfig;
        /// <summary>
        /// Overall configuration. It supplies the destination list for the combo box and the other
        /// connections for the uniqueness checks.
        /// </summary>
        protected ConfigInfo _configuration;
        
        private const string BROWSE_CSHARP_FILES_PATTERN = "C# Files | *.cs";

        /// <summary>
        /// Tracks edits after Load so that closing the window can offer to save.
        /// </summary>
        protected ChangeDetector _changeManager = new ChangeDetector();

        /// <summary>
        /// Static, so every open instance and the static callback share it. Only
        /// chkVerifyTLSCert_CheckedChanged writes it; when true, the callback rejects certificate
        /// errors for every server.
        /// </summary>
        public static bool _validateMCTLSCertificate = false;

        // the server of the edited connection, the only one that the check box lets pass unverified
        private static string _mcTLSServerUrl = string.Empty;
        
        /// <summary>
        /// default ctor
        /// </summary>
        public frmEditConnector()
        {
            // Leaves the default connection and empty configuration from InitMe in place, so the
            // form can open with nothing passed in.
            InitMe();
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="connection">existing connection configuration</param>
        /// <param name="configuration">connector confiugration</param>
        public frmEditConnector(ConnectionConfig connection, ConfigInfo configuration)
        {
            // InitMe first builds the controls and default objects; the passed-in objects then
            // replace those defaults.
            InitMe();

            _configuration = configuration;
            _connectionConfig = connection;

            // InitConfig and PrepareConfiguration both read DefaultDestination.DestinationId, so a
            // missing mapping is created here to keep those reads from failing on null.
            if (_connectionConfig.DefaultDestination == null)
            {
                _connectionConfig.DefaultDestination = new ConnectionConfig.ConnectionDestinationMapping();
            }
        }
        
        /// <summary>
        /// common constructor to ensure all member variables are initialized
        /// </summary>
        private void InitMe()
        {
            // Must run first so every designer control exists before any other member touches it.
            InitializeComponent();

            // Default objects, replaced by the second constructor and later by Update.
            _connectionConfig = new ConnectionConfig();
            _connectionConfig.Default();
            _configuration = new ConfigInfo();

            // The flags are combined as an int so that one value can be both assigned and logged.
            int optionsMs = (int)(SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11);

            // ServicePointManager settings apply to the whole process. Each new form sets them
            // again, and later HTTP requests made anywhere in the program use them.
            try
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)optionsMs;
            }
            catch (Exception e)
            {
                // If the runtime rejects the protocol combination, the error is only logged and
                // construction goes on.
                _logger.Error(String.Format("frmEditConnector.InitMe(): SecurityProtocol exception: SecurityProtocolValue={0} Message={1}",
                    optionsMs, e.Message));
            }

            //initialize certificate callback
            ServicePointManager.ServerCertificateValidationCallback = CertificateValidation;


        }

        /// <summary>
        /// Hook called last in LocalizeForm so subclasses can set texts for their own controls.
        /// </summary>
        protected virtual void ChildLocalize()
        {
        }

        /// <summary>
        /// Hook called first in InitConfig, before the base fields are filled.
        /// </summary>
        protected virtual void ChildInitConfig()
        {
        }

        /// <summary>
        /// Hook called at the end of IsValidForm, after the base checks, with the validator's
        /// result. Returning false keeps the dialog open.
        /// </summary>
        protected virtual bool ChildIsValidForm(eConnectionConfigValidationResult result)
        {
            return true;
        }

        /// <summary>
        /// Hook called last in PrepareConfiguration, after all base values have been copied into
        /// the connection.
        /// </summary>
        protected virtual void ChildPrepareConfiguration()
        {
        }


        /// <summary>
        /// Certificate callback used for the whole process. A certificate with no policy errors is
        /// always accepted. Otherwise it is rejected only when validate is true. The one case where
        /// validate is false: the check box is off, the sender is an HttpWebRequest, and its
        /// scheme, host and port match the URL currently typed in the form.
        /// </summary>
        public static bool CertificateValidation(object sender, X509Certificate certificate,
        X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Logs every call, including calls for connections this form did not start.
            _logger.Info(string.Format("Inside Certificate Validation callback"));

            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                _logger.Info(String.Format(
                    "frmEditConnector.CertificateValidation OK: (cert.subject={0}, cert.issuer={1})",
                    certificate.Subject, certificate.Issuer));
                //Good Certificate
                return true;
            }

            // Senders of other types give null here, which forces validate to true, so the
            // exception is allowed only for HttpWebRequest traffic.
            HttpWebRequest request = sender as HttpWebRequest;
            Uri mcServer;
            // Uri.Compare over SchemeAndServer ignores path and query and ignores case. A request
            // to the same host and port as the typed URL but with any path counts as a match. A
            // typed URL that does not parse as absolute matches nothing.
            bool validate = _validateMCTLSCertificate || request == null || !Uri.TryCreate(_mcTLSServerUrl, UriKind.Absolute, out mcServer)
                || Uri.Compare(request.RequestUri, mcServer, UriComponents.SchemeAndServer, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase) != 0;

            //The default chain 'validation' might fail even if the root cert (right below the leaf) 
            //is a trusted side cert; so additionally examine this cert. 
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {

                // Once the chain flag is set, the outcome rests only on the chain statuses and on
                // validate; this branch returns without reaching the general error path below.
                _logger.Info(String.Format(
                    "frmEditConnector.CertificateValidation: RemoteCertificateChainErrors, still check each cert. in chain ... "));

                // With no chain or no status list there is nothing to inspect, and the certificate
                // is accepted.
                if (chain != null && chain.ChainStatus != null)
                {
                    // Any status that is not NoError causes a rejection when validate is true;
                    // otherwise the loop logs it and goes on.
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        // This compares the leaf certificate's own subject and issuer, not those
                        // of the chain element behind the status, to spot a self-signed
                        // certificate whose root is untrusted.
                        if ((certificate.Subject == certificate.Issuer) &&
                           (status.Status == X509ChainStatusFlags.UntrustedRoot))
                        {
                            _logger.Info(String.Format(
                                "frmEditConnector.CertificateValidation: self-signed cert. in chain with untrusted root, issuer={0}",
                                certificate.Issuer));
                            if (validate)
                                return false;
                        }
                        else if (status.Status != X509ChainStatusFlags.NoError)
                        {
                            _logger.Info(String.Format(
                                "frmEditConnector.CertificateValidation: error in cert. chain={0}", status.Status));
                            //Bad 
                            if (validate)
                                return false;
                        }

                    }
                }

                //Good certificate
                return true;
            }
            // Reached for name mismatch or missing certificate without a chain error; these are
            // accepted only for the exempt server.
            _logger.Info(String.Format(
                "frmEditConnector.CertificateValidation: error={0}", sslPolicyErrors));

            //Bad Certificate
            if (!validate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// load localized resources and display
        /// </summary>
        private void LocalizeForm()
        {
            // Control texts come from the resource strings at run time and replace the designer's
            // resource values.
            Text = Resources.EditConnectionTitle;
            tabSrc.Text = Resources.tabSrcConnection;
            tabDestMappings.Text = Resources.tabDefaultDestination;

            btnSaveConnection.Text = Resources.btnSaveConnection;
            btnCancelConnection.Text = Resources.btnCancelConnection;

            lblPollInterval.Text = Resources.lblPollingIntervalConnection;
            // The accessible name joins label and unit text, so screen readers announce the unit
            // with the number.
            numPollingInterval.AccessibleName = Resources.lblPollingIntervalConnection + Resources.lblPollingIntervalUnitConnection;
            lblPollIntervalSec.Text = Resources.lblPollingIntervalUnitConnection;

            numConfirmationTimeout.AccessibleName = Resources.lblConfTimeoutConnection + Resources.lblConfTimeoutUnitConnection;
            lblConfirmationTimeoutSec.Text = Resources.lblConfTimeoutUnitConnection;
            lblConfTimeout.Text = Resources.lblConfTimeoutConnection;

            grpConnection.Text = Resources.grpConnection;

            lblConnectionName.Text = Resources.lblConnectionName;

            // The brand flag picks which pair of strings is used for the URL label and the verify
            // check box.
            if (BrandProviderRegistry.IsPRINOLOR)
            {
                lblTwsUrl.Text = Resources.lblTwsUrlConnection_KCC;
                chkVerifyTLSCert.Text = Resources.chkVerifyTLSCert_KCC;
            }
            else
            {
                lblTwsUrl.Text = Resources.lblTwsUrlConnection;
                chkVerifyTLSCert.Text = Resources.chkVerifyTLSCert_GARDANIX;
            }

            btnTestConn.Text = Resources.btnTestConnection;

            lblOperatingTime.Text = Resources.lblOperatingTimeConnection;
            chkOperatingTime.AccessibleDescription = Resources.lblOperatingTimeConnection;
            chkOperatingTime.Text = Resources.chkOperatingTimeConnection;
            lblToTime.Text = Resources.lblToTimeConnection;
            timeOperatingFrom.AccessibleDescription = Resources.chkOperatingTimeConnection;
            timeOperatingTo.AccessibleDescription = Resources.lblToTimeConnection;

            lblDefaultDestination.Text = Resources.lblDefaultDestination;

            btnHelp.Text = Resources.btnHelpConnection;

            // Runs after the base texts so a subclass can override any of them.
            ChildLocalize();
        }

        /// <summary>
        /// Calc width percentage
        /// </summary>
        protected int Percent(int total, int percent)
        {
            // Integer math truncates. Percent(350, 33) gives 11550 / 100 = 115. The product total
            // * percent must fit in an int.
            return (total * percent) / 100;
        }

        /// <summary>
        /// Create image column
        /// </summary>
        protected void CreateImageColumn(DataGridView grid, int index, String header, int width)
        {
            // Create Image column
            DataGridViewColumn imgcol = new DataGridViewColumn();

            // The header text is also the column Name, so headers should be unique within a grid
            // if columns are looked up by name.
            imgcol.HeaderText = header;
            imgcol.Name = header;
            imgcol.Width = width;

            // A null NullValue makes empty cells show nothing instead of the grid's default
            // placeholder image.
            imgcol.CellTemplate = new DataGridViewImageCell();
            imgcol.DefaultCellStyle.NullValue = null;
            imgcol.DefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleCenter;

            // Insert shifts later columns right; index must lie between 0 and the current column
            // count.
            grid.Columns.Insert(index, imgcol);
        }

        /// <summary>
        /// Builds a plain text column the same way, with the header also used as the column name.
        /// </summary>
        protected void CreateColumn(DataGridView grid, int index, String header, int width)
        {
            // Create text column
            DataGridViewColumn imgcol = new DataGridViewColumn();

            imgcol.HeaderText = header;
            imgcol.Name = header;
            imgcol.Width = width;
            imgcol.CellTemplate = new DataGridViewTextBoxCell();
            grid.Columns.Insert(index, imgcol);
        }

        /// <summary>
        /// Builds a check box column the same way, with the header also used as the column name.
        /// </summary>
        protected void CreateCheckboxColumn(DataGridView grid, int index, String header, int width)
        {
            // Create checkbox column
            DataGridViewCheckBoxColumn imgcol = new DataGridViewCheckBoxColumn();

            imgcol.HeaderText = header;
            imgcol.Name = header;
            imgcol.Width = width;
            imgcol.FlatStyle = FlatStyle.Standard;
            // Three-state cells also accept an undetermined value besides checked and unchecked.
            imgcol.ThreeState = true;
            imgcol.CellTemplate = new DataGridViewCheckBoxCell();
            grid.Columns.Insert(index, imgcol);
        }

        /// <summary>
        /// form load method load form
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void frmEditConnector_Load(object sender, EventArgs e)
        {
            // Texts are set before the fields are filled.
            LocalizeForm();
            
            // Fields are filled before change tracking starts, so loading values does not count as
            // a user edit.
            InitConfig();

            //source tab is the default location to select after Load()
            tabMessageSource.SelectedTab = tabSrc;

            // Focuses the name box and selects its text so typing replaces the name.
            this.ActiveControl = txtConnectorName;
            txtConnectorName.SelectAll();
            
            // Registers change handlers on the form's controls, then marks the state clean as the
            // baseline.
            _changeManager.SetIsDirtyHandlers(this);
            _changeManager.SetClean();
        }

        

        /// <summary>
        /// initially populate all fields to match ConfigInfo.ConnectionConfig received from Config Plugin
        /// </summary>
        protected void InitConfig()
        {
            // The subclass hook runs before the base fields are set.
            ChildInitConfig();

            // Set before the check box so its TextChanged handler stores the server URL and sets
            // the check box's enabled state first.
            txtTwsUrl.Text = _connectionConfig.TwsUrl;
            chkVerifyTLSCert.Checked = _connectionConfig.ValidateTLSCertificate;
            // Setting Checked to a value it already has raises no event, so the handler is called
            // directly to make sure the static flag matches the loaded value.
            chkVerifyTLSCert_CheckedChanged(null, null);//updates the static configuration variable as well as the UI.
            // NumericUpDown throws if the value is outside its Minimum and Maximum (1 to 65535 for
            // the polling interval), so stored values must lie in that range.
            txtConnectorName.Text = _connectionConfig.ConnectionName;
            //get polling inteval info
            numPollingInterval.Value = _connectionConfig.PollIntervalSeconds;
            
            // get confirmation timeout info
            numConfirmationTimeout.Value = _connectionConfig.ConfirmationTimeoutSeconds / 60;
            
            //get operating time checkbox info
            chkOperatingTime.Checked = _connectionConfig.UseOperatingTime;
            // The pickers are switched to a 24-hour HH:mm spin format; they handle time of day
            // only.
            timeOperatingFrom.Format = DateTimePickerFormat.Custom;
            timeOperatingFrom.CustomFormat = "HH:mm";
            timeOperatingFrom.ShowUpDown = true;
            timeOperatingTo.Format = DateTimePickerFormat.Custom;
            timeOperatingTo.CustomFormat = "HH:mm";
            timeOperatingTo.ShowUpDown = true;

            // The combo box must be filled before SelectComboValue can find a key in it.
            LoadDestinations();
           
            // Ids are matched as strings, the same way LoadDestinations builds the item keys. If
            // no item matches, nothing is selected, and saving will then write 0.
            SelectComboValue(cboDefaultDestination, _connectionConfig.DefaultDestination.DestinationId.ToString());

            // if user has flagged connection as Operating at certain time then update display per info, otherwise display should just show default of midnight
            if (_connectionConfig.UseOperatingTime)
            {
                // The saved times are loaded only when the time window is in use; otherwise the
                // pickers keep their designer defaults.
                timeOperatingFrom.Value = _connectionConfig.OperatingTimeStart;
                timeOperatingTo.Value = _connectionConfig.OperatinTimeEnd;
            }
            
        }

        /// <summary>
        /// Rebuilds the combo box from the configuration's destinations. Each item key is the Id as
        /// a string, which PrepareConfiguration parses back.
        /// </summary>
        private void LoadDestinations()
        {
            //destination mappings
            cboDefaultDestination.Items.Clear();

            foreach (DestinationConfig dest in _configuration.Destinations)
            {
                cboDefaultDestination.Items.Add(new ComboItem(dest.Id.ToString(), dest.DestinationName));
            }
        }

        /// <summary>
        /// Linear search by key that stops at the first match. With duplicate keys the first item
        /// wins; with no match the selection is left as it is.
        /// </summary>
        private void SelectComboValue(ComboBox cbo, String key)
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
        /// The form closes without copying any field, but a later WM_CLOSE check may still see
        /// unsaved edits.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// user selected OK, ensure that configuration is valid and handle errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOK_Click(object sender, EventArgs e)
        {             
            // Copies the fields into the connection before the checks, since IsValidForm inspects
            // the object and not the controls.
            PrepareConfiguration();

            if (IsValidForm())
            {
                // SetClean runs before Close so the close that follows does not ask again about
                // unsaved changes.
                DialogResult = DialogResult.OK;
                _changeManager.SetClean();
                Close();
            }
            else
            {
                // None keeps the dialog open so the user can correct the input.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// verify that the user has entered all valid data for this connection
        /// </summary>
        /// <returns>true if valid, false if invalid</returns>
        private bool IsValidForm()
        {
            // Every early return below hides this wait message before showing a message box.
            WaitForm.ShowMessage(this, Resources.MessageValidatingConfiguration);
            
            // The name must be unique; this check also applies when an existing connection is
            // renamed.
            if (!IsConnectionNameUnique(_connectionConfig))
            {
                WaitForm.HideMessage();

                MessageBox.Show(Resources.ErrorConnectionNameNotUnique, @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                tabMessageSource.SelectedTab = tabSrc;
                txtConnectorName.Focus();
                txtConnectorName.SelectAll();
                return false;
            }
            
            // A duplicate URL is checked only for new connections and is only a warning: OK goes
            // on, Cancel returns to the URL box.
            if (_connectionConfig.IsNew)
            {
                if (!IsTwsUrlUnique(_connectionConfig))
                {
                    WaitForm.HideMessage();

                    DialogResult r = MessageBox.Show(String.Format(Resources.MessageWarnTwsUrlNotUnique, @BrandProviderRegistry.Instance().GetServerProductFriendlyName()), 
                        @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (DialogResult.Cancel == r)
                    {
                        tabMessageSource.SelectedTab = tabSrc;
                        txtTwsUrl.Focus();
                        txtTwsUrl.SelectAll();
                        return false;
                    }
                }
            }
            

            
            // new Uri rejects malformed or relative text; the scheme test then allows only http
            // and https.
            try
            {
                Uri uriResult = new Uri(_connectionConfig.TwsUrl);
                if (!_connectionConfig.TwsUrl.ToLower().StartsWith("http://") &&
                    !_connectionConfig.TwsUrl.ToLower().StartsWith("https://"))
                {
                    throw new UriFormatException("Invalird URL: The URL cannot be parsed. It must start either with http:// or https://");
                }
            }
            catch (Exception e)
            {
                WaitForm.HideMessage();
                
                // Turns "URI" into "URL" in the framework's message, so both parse errors and the
                // message thrown above reach the user in one wording.
                MessageBox.Show(e.Message.Replace("URI", "URL"), @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
                        
            // The validator from the brand registry gives one result code. Each code below is
            // handled by showing a message and focusing the matching control.
            IConfigValidationProvider validator = BrandProviderRegistry.Instance().GetConfigValidator();
            eConnectionConfigValidationResult result = validator.IsValidConnection(_connectionConfig);

            if (result != eConnectionConfigValidationResult.OK)
            {
                WaitForm.HideMessage();
                // Results that compare higher than Warning get a warning icon, others an error
                // icon. The message is shown before the code checks below decide whether to stop.
                if (result > eConnectionConfigValidationResult.Warning)
                {
                    MessageBox.Show(validator.GetErrorDesc(result), @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(validator.GetErrorDesc(result), @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
            if (result == eConnectionConfigValidationResult.ConnectionNameEmpty)
            {
                tabMessageSource.SelectedTab = tabSrc;
                txtConnectorName.Focus();
                return false;
            }

            if (result == eConnectionConfigValidationResult.UrlEmpty)
            {
                tabMessageSource.SelectedTab = tabSrc;
                txtTwsUrl.Focus();
                return false;
            }
			
            // Results not tested here, including warnings, fall through to the subclass hook and
            // may still let the save go ahead.
            if (result == eConnectionConfigValidationResult.InvalidDefaultDestination)
            {
                // if the advanced tab is available then show it (Scan Center 6 has no mappings tab)
                if (tabMessageSource.TabPages.Contains(tabDestMappings))
                {
                    tabMessageSource.SelectedTab = tabDestMappings;
                }

                cboDefaultDestination.Focus();
                return false;
            }
           
            if (result == eConnectionConfigValidationResult.ConnectionFailed)
            {
                tabMessageSource.SelectedTab = tabSrc;
                txtTwsUrl.Focus();
                return false;
            }

            if (!ChildIsValidForm(result))
            {
                return false;
            }

            // The connection counts as no longer new only after every check has passed.
            _connectionConfig.IsNew = false;

            WaitForm.HideMessage();
            return true;
        }

        protected void PrepareConfiguration()
        {
            // Trimmed text is written back to the boxes, so the user sees the value that is
            // stored.
            txtConnectorName.Text = txtConnectorName.Text.Trim();
            txtTwsUrl.Text = txtTwsUrl.Text.Trim();

            _connectionConfig.ConnectionName = txtConnectorName.Text;
            _connectionConfig.TwsUrl = txtTwsUrl.Text;
            _connectionConfig.UseOperatingTime = chkOperatingTime.Checked;
            _connectionConfig.ValidateTLSCertificate = chkVerifyTLSCert.Checked;
            _connectionConfig.OperatingTimeStart = timeOperatingFrom.Value;
            _connectionConfig.OperatinTimeEnd = timeOperatingTo.Value;

            //ensure valid polling time
            if ((_connectionConfig.OperatingTimeStart.Hour == _connectionConfig.OperatinTimeEnd.Hour) &&
                (_connectionConfig.OperatingTimeStart.Minute == _connectionConfig.OperatinTimeEnd.Minute))
            {
                // set the end time to the last minute of the day
                _connectionConfig.OperatinTimeEnd = new DateTime(2010, 10, 1, 23, 59, 0);
                // set the start time to midnight
                _connectionConfig.OperatingTimeStart = new DateTime(2010, 10, 1, 0, 0, 0);
            }
                        
            _connectionConfig.PollIntervalSeconds = (int)numPollingInterval.Value;
            
            _connectionConfig.ConfirmationTimeoutSeconds = (int) numConfirmationTimeout.Value * 60;
           
            if (cboDefaultDestination.SelectedIndex > -1)
            {
                // The key came from dest.Id.ToString(), so parsing restores the destination Id; no
                // selection gives 0.
                _connectionConfig.DefaultDestination.DestinationId = Int32.Parse(GetComboValue(cboDefaultDestination.SelectedItem));
            }
            else
            {
                _connectionConfig.DefaultDestination.DestinationId = 0;
            }

            ChildPrepareConfiguration();
        }

        /// <summary>
        /// Returns an empty string for no selection. Any other item must be a ComboItem or the cast
        /// throws.
        /// </summary>
        protected string GetComboValue(object selectedItem)
        {
            if (selectedItem == null)
            {
                return string.Empty;
            }

            return ((ComboItem)selectedItem).Key;
        }

        /// <summary>
        /// the connection name identifies this connection to the user and must be unique
        /// 
        /// if this method returns true, then this connection has a unique connection name
        ///                              else it is not unique
        /// </summary>
        /// <returns>true if this connection is unique, else false</returns>
        private bool IsConnectionNameUnique(ConnectionConfig config)
        {
            // Case-sensitive comparison. Skipping the entry with the same Id keeps the edited
            // connection from clashing with its own saved copy.
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "IsConnectionNameUnique");

            //search all existing connections and verify that no pre-existing connection has the same connection name
            foreach (ConnectionConfig c in _configuration.Connections)
            {
                if ((c.ConnectionName == config.ConnectionName) && (c.Id != config.Id))
                {
                    _logger.Debug("IsConnectionNameUnique=false");
                    return false;
                }
            }

            _logger.Debug("IsConnectionNameUnique=true");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "IsConnectionNameUnique");
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive string comparison of URLs, excluding the connection with the same
        /// Id.
        /// </summary>
        private bool IsTwsUrlUnique(ConnectionConfig config)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "IsTwsUrlUnique");

            //search all existing connections and verify that no pre-existing connection has the same URL
            foreach (ConnectionConfig c in _configuration.Connections)
            {
                if ((c.TwsUrl  == config.TwsUrl) && (c.Id != config.Id))
                {
                    _logger.Debug("IsTwsUrlUnique=false");
                    return false;
                }
            }

            _logger.Debug("IsTwsUrlUnique=true");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "IsTwsUrlUnique");
            return true;
        }
        
        /// <summary>
        /// Shows the registry's response message either way, with an error icon on failure and an
        /// information icon on success.
        /// </summary>
        protected bool CheckConnection(string user, GaltarixSecureString password)
        {
            string m_ResponseMessage;
            if(!BrandProviderRegistry.Instance().TestConnection(txtTwsUrl.Text, user, password, out m_ResponseMessage))
            {
                MessageBox.Show(m_ResponseMessage, @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            MessageBox.Show(m_ResponseMessage, @BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        protected virtual void btnTestConn_Click(object sender, EventArgs e)
        {
            // Test connection with an empty user name and password; subclasses can override the
            // click handler to supply real ones.
            this.Cursor = Cursors.WaitCursor;

            CheckConnection("", new GaltarixSecureString(""));
                       
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Enable time controls when "operate during these hours"
        /// checkbox is toggled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOperatingTime_CheckedChanged(object sender, EventArgs e)
        {
            // Both time pickers follow the check box. InitConfig sets Checked, which raises this
            // event and sets their state at load.
            timeOperatingTo.Enabled = chkOperatingTime.Checked;
            timeOperatingFrom.Enabled = chkOperatingTime.Checked;
        }

        /// <summary>
        /// user selected help button, show help pane
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }


        /// <summary>
        /// Opens the help page for the source tab; the Help button and F1 both lead here.
        /// </summary>
        void ShowHelp()
        {
            WebHelp.Instance.ShowHelp(String.Format(@"{0}\{1}", BrandProviderRegistry.Instance().GetWebHelpPath(),
                @"Connections\c_sourcetab.html"));
        }

        /// <summary>
        /// intercept the window message to check for changes to the data before closing
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Intercepts the window close message. If the change detector asks to save, the save
            // path runs instead of closing; the form then stays open when validation fails.
            const int WM_CLOSE = 0x0010;

            if (m.Msg == WM_CLOSE && _changeManager.PromptSaveIfDirty())
            { 
                //fake-click ok
                btnOK_Click(null, null);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        # region "IUpdateConnection Implementation"
        /// <summary>
        /// Call this to give the new configuration object
        /// </summary>
        /// <param name="config"></param>
        public void Update(ConfigInfo config)
        {
            // The connection is reloaded only when it has a non-zero Id, so a new connection keeps
            // its unsaved working object.
            _configuration = config;
            
            if (_connectionConfig.Id != 0)
            {
                //get the latest connection from the reloaded config info
                _connectionConfig = _configuration.GetConnection(_connectionConfig.Id);
            }
        }
        #endregion

        private void frmEditConnector_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        protected virtual void txtTwsUrl_TextChanged(object sender, EventArgs e)
        {
            // Stores the typed URL exactly as entered for the certificate callback's server match.
            _mcTLSServerUrl = txtTwsUrl.Text;
            //enable certificate validation if we have HTTPS URL
            if (txtTwsUrl.Text.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                // Any text that begins with "https", in any case, enables the check box.
                chkVerifyTLSCert.Enabled = true;
            } else
            {
                // Unchecking raises CheckedChanged, which clears the static validation flag as
                // well.
                chkVerifyTLSCert.Enabled = false;
                chkVerifyTLSCert.Checked = false;
            }
        }

        private void chkVerifyTLSCert_CheckedChanged(object sender, EventArgs e)
        {
            // The only writer of the static flag read by CertificateValidation.
            _validateMCTLSCertificate = chkVerifyTLSCert.Checked;
        }
    }
}
