using System;
using Galtarix.AscentCaptureAdminMod;
using System.Runtime.InteropServices;
using O_ACAdmin = Galtarix.AscentCaptureAdminMod;
using System.Windows.Forms;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Exposed to COM so the capture administration tool can create it by ProgId and call
    /// IKfxMenuSetup. The GUID and ProgId must stay unchanged for existing registrations to
    /// resolve.
    /// </summary>
    [ComVisible(true)]
    [Guid("7EEECDB8-6F8A-11DE-8A54-4B9E55D89599")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("PRINOLORImportConnector.MenuBarAEF")]
    public class MenuBarAEF : UserControl, IKfxMenuSetup
    {
        private O_ACAdmin.AdminApplication _adminApp;
        private System.ComponentModel.IContainer components;
        Logger _logger = Logger.GetLoggerInstance(typeof(MenuBarAEF));

        public MenuBarAEF()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This method is to configure the logger with the log file paths provided by the brand provider
        /// </summary>
        public void ConfigureLogger()
        {
            // Set Log File path for Logger used by Library - Provider
            Logger.SetLogConfigaration(BrandProviderRegistry.Instance().GetLoggerFilePath());

            // Set Log File path for Main Logger - Config
            Logger.GetLoggerInstance(typeof(MenuBarAEF)).sLogFile = BrandProviderRegistry.Instance().GetConfigLogFilePath();
            Logger.GetLoggerInstance(typeof(MenuBarAEF)).sListenerName = "PRINOLORImportConnectorConfig";


        }

        public O_ACAdmin.AdminApplication AdminApp
        {
            set { this._adminApp = value; }
            get { return this._adminApp; }
        }

        /// <summary>
        /// Only action 15 with the config menu argument does anything, and every call returns 1
        /// without touching pnCancel. For action 15, vArgument must be non-null or ToString throws.
        /// </summary>
        public short ActionEvent(short nActionMumber, ref object vArgument, ref short pnCancel)
        {
            //The end user selected the configuration menu entry
            if (nActionMumber == 15)
            {

                if (vArgument.ToString() == "GARDANIX-Electronic-Documents-ConfigMenu")
                {
                    // The brand flag and the custom log path are set before ConfigureLogger
                    // because it reads both log paths from the brand provider.
                    BrandProviderRegistry.IsPRINOLOR = false;
                    var configInfo = ConfigInfo.Load(true);
                    if (!string.IsNullOrEmpty(configInfo.CustomLogFilePath))
                    {
                        //Set a custom log path here
                        BrandProviderRegistry.Instance().SetCustomLogFilePath(configInfo.CustomLogFilePath);
                    }
                    //Configure the logger
                    ConfigureLogger();
                    //Hide the menu 
                    this.Visible = false;
                    //Logging the task
                    _logger.Debug(vArgument.ToString());
                    //Display main Configuration dialog box
                    using (frmConfigMainEx frmMain = new frmConfigMainEx())
                    {
                        // The dialog is modal, so ActionEvent returns only after it closes.
                        frmMain.ShowDialog();
                    }
                }
            }
            return 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
