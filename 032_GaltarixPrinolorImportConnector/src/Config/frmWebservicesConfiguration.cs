/*
 * Edits the port, SSL flag and certificate thumbprint in the web services part of a ConfigInfo
 * that the caller passes in. The constructor fills the controls from that configuration. The OK
 * handler first validates the input. For an administrator it then rewrites the HTTP URL
 * reservations and, with SSL, binds the certificate to the port. Only after that does it copy the
 * new values back into the configuration and close with OK. For a non-administrator it shows a
 * message, skips the reservation and binding steps, and still stores the values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System.Security.Principal;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmWebservicesConfiguration : Form
    {
        #region Members

        /// <summary>
        /// The caller's own object: it is written in place at the end of a successful OK, and
        /// Cancel leaves it untouched.
        /// </summary>
        private ConfigInfo _configuration;

        #endregion
        #region CTOR
        private Logger _logger = Logger.GetLoggerInstance(typeof(frmWebservicesConfiguration));
        public frmWebservicesConfiguration(ConfigInfo configuration)
        {
            // Controls exist only after this call, so InitForm must follow it.
            InitializeComponent();
            
            // The designer's resource icon stays for the PRINOLOR brand; every other brand gets
            // the Resources icon.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                Icon = Resources.Icon;
            }
            _configuration = configuration;
            InitForm();
        }
        #endregion


        #region Functions
        private void InitForm()
        {
            lblWSConfigPort.Text = Resources.lblWSConfigPort;
            lblWSConfigThumbprint.Text = Resources.lblWSConfigThumbprint;
            chkWSConfigUseSSL.Text = Resources.chkWSConfigUseSSL;
            Text = Resources.frmWebservicesConfiguration;
            btnWSConfigOK.Text = Resources.btnOk;
            btnWSConfigCancel.Text = Resources.btnCancel;
            btnWSConfigHelp.Text = Resources.btnHelpPOP3;
#pragma warning disable 612
            // Warning 612 flags use of an obsolete member; it is suppressed around each access to
            // Port.
            txtWSConfigPort.Text = _configuration.WebservicesConfiguration.Port.ToString();
#pragma warning restore 612
            txtWSConfigThumbprint.Text = _configuration.WebservicesConfiguration.ThumbPrint;
            // The designer starts the thumbprint box disabled, and only a change of Checked raises
            // CheckedChanged, so the box becomes editable only when UseSSL is true.
            chkWSConfigUseSSL.Checked = _configuration.WebservicesConfiguration.UseSSL;

            toolTip1.SetToolTip(txtWSConfigPort, string.Format(Resources.Hint_txtWSConfigPort, BrandProviderRegistry.Instance().GetProductFriendlyName()));
            toolTip1.SetToolTip(chkWSConfigUseSSL, string.Format(Resources.Hint_chkWSConfigUseSSL, BrandProviderRegistry.Instance().GetProductFriendlyName()));
            toolTip1.SetToolTip(txtWSConfigThumbprint, Resources.Hint_txtWSConfigThumbprint);
        }
        /// <summary>
        /// int.Parse throws on non-numeric text, so this is called only after the TryParse check in
        /// the OK handler.
        /// </summary>
        private WebServicesConfiguration GetConfig()
        {
            return new WebServicesConfiguration()
            {
#pragma warning disable 612
                Port = int.Parse(txtWSConfigPort.Text),
#pragma warning restore 612
                UseSSL = chkWSConfigUseSSL.Checked,
                ThumbPrint = txtWSConfigThumbprint.Text
            };
        }
        #endregion

        private void btnFolderImportFrameTrigger_Paint(object sender, PaintEventArgs e)
        {
            // The disabled flat button is drawn as a 3D border, so it looks like a frame around
            // the SSL checkbox and thumbprint box that it overlaps.
            ControlPaint.DrawBorder3D(e.Graphics, ((Button)sender).ClientRectangle);
        }

        private void chkWSConfigUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            txtWSConfigThumbprint.Enabled = chkWSConfigUseSSL.Checked;
        }

        private void btnWSConfigOK_Click(object sender, EventArgs e)
        {
            int parsedPort;
            // Only text that is not an int is rejected here, for example "80a"; the dialog stays
            // open for correction.
            if (!int.TryParse(txtWSConfigPort.Text, out parsedPort))
            {
                MessageBox.Show(
                    "The port must be a valid number",
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                return;
            }
            WebServicesConfiguration newConfig= GetConfig();
            // IsNullOrEmpty lets a thumbprint made only of spaces through to the binding step.
            if (newConfig.UseSSL && string.IsNullOrEmpty(newConfig.ThumbPrint))
            {
                MessageBox.Show(
                    "SSL cannot be used without a thumbprint",
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                return;
            }

            bool isAdmin;
            // The identity is disposed as soon as the admin check is done.
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                isAdmin = Util.IsAdminUser(identity);
            }
            if (!isAdmin)
            {
                MessageBox.Show("Your user role does not allow you to modify namespace permissions and to register SSL thumbprints(only administrators can do this).", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                string sProductName = BrandProviderRegistry.Instance().GetWebserviceName();
                string sCurTitle = _configuration.WebservicesConfiguration.UseSSL ? "https" : "http";
                string curnamespacePrefix = string.Format("{0}://+:{1}/{2}/", sCurTitle,
                        _configuration.WebservicesConfiguration.Port, BrandProviderRegistry.Instance().GetWebserviceName());

                string sTitle = newConfig.UseSSL ? "https" : "http";
                string namespaceToReserve = string.Format("{0}://+:{1}/{2}/", sTitle, newConfig.Port, sProductName);

                try
                {
                    // Only reservations containing ":<new port>/" are offered for deletion, and
                    // each one only after the user answers Yes. The old and target reservations
                    // are skipped.
                    foreach (string namespaceToDelete in HttpApi.QueryHttpNamespaceAcls().Keys)
                    {
                        // Exclude the existing name space to reserve from the delete list
                        if (namespaceToDelete.StartsWith(curnamespacePrefix))
                            continue;
                        if (namespaceToDelete.Equals(namespaceToReserve))
                            continue;
                        // For port 8443, any reservation containing ":8443/" is a candidate,
                        // whatever its scheme or path.
                        if (!namespaceToDelete.Contains(string.Format(":{0}/", newConfig.Port)))
                            continue;
                        if ((MessageBox.Show(
                            string.Format("The url namespace is already used for \n\r{0}\n\r\n\rDo you want to delete it and use it for \n\r{1}", namespaceToDelete, namespaceToReserve),
                            BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) != DialogResult.Yes) 
                            continue;
                        HttpApi.RemoveReservation(namespaceToDelete);
                    }

                    // Delete the current namespace if it differs from the one to reserve
                    if(!namespaceToReserve.Equals(curnamespacePrefix))
                    { 
                        try 
                        { 
                            HttpApi.RemoveReservation(curnamespacePrefix);
                        }
                        catch(Exception ex) 
                        { 
                            _logger.Error(ex.Message);
                        } 
                    }
                    // allow everyone to use this url
                    SecurityIdentifier everyoneSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    // Translate turns the well-known world SID into the local account name, which
                    // is then granted the new URL and logged.
                    NTAccount account = everyoneSid.Translate(typeof(NTAccount)) as NTAccount;
                    _logger.Info(String.Format("SetUrlAcl for url={0} , account={1}",namespaceToReserve, account.ToString()));
                    HttpApi.ModifyReservation(namespaceToReserve, account, false);

                }
                catch (Exception ex)
                {
                    // Any failure above aborts before the configuration is saved, but reservations
                    // removed before the failure stay removed.
                    MessageBox.Show(string.Format("Url reservation failed.\n\r{0}", ex.Message),
                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    _logger.Error(ex.Message); 
                    return;
                }

                if (newConfig.UseSSL)
                {
                    // Characters that cannot be printed, such as those picked up when a thumbprint
                    // is pasted, are stripped before binding.
                    string hash = HttpApi.RemoveNonPrintableCharacters(newConfig.ThumbPrint);
                    string ip = "0.0.0.0";

                    try
                    {
                        HttpApi.BindCertificate(ip, newConfig.Port, hash);
                        _logger.Info(String.Format("BindCertificate for ip {0}:{1}", ip, newConfig.Port));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("BindCertificate for ip {0}:{1}.\n\r{2}",
                            ip, newConfig.Port, ex.Message), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        _logger.Error(ex.Message);   
                        // The dialog stays open and the configuration unchanged, although the URL
                        // reservation has already been rewritten.
                        return;
                    }
                }
            }
            // Reached after every step succeeds, or directly on the non-admin path.
            _configuration.WebservicesConfiguration.Port = newConfig.Port;
            _configuration.WebservicesConfiguration.UseSSL = newConfig.UseSSL;
            _configuration.WebservicesConfiguration.ThumbPrint = newConfig.ThumbPrint;

            // Setting DialogResult lets the caller of ShowDialog see OK; Cancel gets its result
            // from the designer's button setting.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnWSConfigHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            string szFile = "c_wsconfig.html";
            // Produces "<web help path>\.\c_wsconfig.html".
            WebHelp.Instance.ShowHelp(string.Format("{0}\\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(), @".\", szFile));
        }

        /// <summary>
        /// F1 opens the same help page as the Help button.
        /// </summary>
        private void frmWebservicesConfiguration_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }
    }
}
