/*
 * Launches a web page for the calling program, driven by the command line already parsed into
 * ReportParams. In URL-only mode it opens the one given URL in hidden mode, but only when the
 * machine reports a network connection. Otherwise it loads the customization file through
 * CustomizeClient, records the product ID and update flag in LiveUpdate.ini beside the executable,
 * and opens the page chosen by the agent type. CustomizeClient's cached page values are filled
 * only after Init succeeds, so OpenURL has to run after it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using WMM.Common;

namespace Syromex.CBSCustomizedClient
{
    class CBSCustomClientManager
    {
        /// <summary>
        /// Win32 WinINet call; returns whether a connection is reported and writes connection flags
        /// into conState, which the caller here discards.
        /// </summary>
        [DllImport("wininet.dll")]
        public extern static bool InternetGetConnectedState(ref int conState, int reader);

        /// <summary>
        /// Called once from Main after ReportParams.ParseParams, whose values it reads.
        /// </summary>
        public static void Start()
        {
            // URL-only mode: the customization file is never loaded, and the method returns here
            // whether or not the URL was opened.
            if (ReportParams.OnlyURL)
            {
                if (!string.IsNullOrEmpty(ReportParams.StringURL))
                {
                    // Without a reported connection nothing is opened and no fallback is tried.
                    if (!IsNetworkConnected)
                        return;
                    CustomizeClient.OpenUrlHide(ReportParams.StringURL);
                }
                return;
            }
            // Settings file path is taken from the executable's folder, not the working directory,
            // so it stays the same however the helper is launched (the entry assembly, since under
            // Mono the process's main module is the runtime).
            var myPath        = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
            var customizeFile = ReportParams.FilePath;

            // When the native library fails to load the file, Init returns false, so no INI is
            // written and no page opens.
            if (CustomizeClient.Init(customizeFile, ReportParams.LanguageCode))
            {
                string inifile = System.IO.Path.Combine(myPath, "LiveUpdate.ini");
                IniFile iniFile = new IniFile(inifile);
                iniFile.IniWriteValue("System", "ProductID", CustomizeClient.PID);
                // The value is written inverted: EnableUpdate true writes "0", and false writes
                // "1".
                var temp = CustomizeClient.EnableUpdate ? "0" : "1";
                iniFile.IniWriteValue("System", "EnableUpdate", temp);
                // Runs after Init so the page properties and PID are filled for the current
                // language.
                OpenURL();
            }
        }

        /// <summary>
        /// 判断是否联网
        /// </summary>
        public static bool IsNetworkConnected
        {
            get
            {
                int n = 0;
                return InternetGetConnectedState(ref n, 0);
            }
        }

        /// <summary>
        /// Writes each purchase page, read from the customization file in the current language,
        /// under [AllUrl] in allbuyurl.ini beside the executable. Each value is written one at a
        /// time, so an exception partway through leaves the earlier keys written and is swallowed.
        /// </summary>
        private static void readAllBuyUrl()
        {
            try
            {
                string inifile = System.IO.Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), "allbuyurl.ini");
                IniFile iniFile = new IniFile(inifile);
                iniFile.IniWriteValue("AllUrl", "OrderPage", CustomizeClient.OrderPage);
                iniFile.IniWriteValue("AllUrl", "BootableOrderPage", CustomizeClient.StringInfo("EssentialUpgradetoAdavnceOrderPage"));
                iniFile.IniWriteValue("AllUrl", "ProOrderPage", CustomizeClient.StringInfo("StandardOrderPage"));
                iniFile.IniWriteValue("AllUrl", "AdvanceOrderPage", CustomizeClient.StringInfo("AdvancedOrderPage"));
                iniFile.IniWriteValue("AllUrl", "EssentialOrderPage", CustomizeClient.StringInfo("EssentialOrderPage"));
                iniFile.IniWriteValue("AllUrl", "StandardAdvOrderPage", CustomizeClient.StringInfo("StandardUpgradetoAdvancedOrderPage"));
                iniFile.IniWriteValue("AllUrl", "OnlyBootableUSB", CustomizeClient.StringInfo("BuyBootableUSB"));
                iniFile.IniWriteValue("AllUrl", "OnlyAdvanceRecovery", CustomizeClient.StringInfo("BuyAdvanceRecovery"));
                iniFile.IniWriteValue("AllUrl", "BootableUSBAdvanceRecovery", CustomizeClient.StringInfo("UpgradePremiumURL"));
                // Built from PID rather than read from the customization file, so PID must already
                // have been loaded by Init.
                iniFile.IniWriteValue("AllUrl", "WeekPriceOrderPage", string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c28", CustomizeClient.PID));
            }catch(Exception)
            {

            }
        }

        /// <summary>
        /// Maps ReportParams.AgentType to a URL and opens it in normal mode, because OpenUrl is
        /// called without the jumped flag.
        /// </summary>
        private static void OpenURL()
        {
            string temp = "";
            switch (ReportParams.AgentType)
            {
                case ReportParams._AgentType.AT_ContactPage:
                    temp = CustomizeClient.ContactPage;
                    break;
                case ReportParams._AgentType.AT_HelpPage:
                    temp = CustomizeClient.HelpOnlinePage;
                    break;
                case ReportParams._AgentType.AT_HomePage:
                    temp = CustomizeClient.HomePage;
                    break;
                case ReportParams._AgentType.AT_OrderPage:
                    temp = CustomizeClient.OrderPage;
                    break;
                case ReportParams._AgentType.AT_RegJumpPage:
                    temp = CustomizeClient.RegisterJumpPage;                
                    break;
                case ReportParams._AgentType.AT_SupportPage:
                    temp = CustomizeClient.SupportPage;
                    break;
                case ReportParams._AgentType.AT_ProductPage:
                    temp = CustomizeClient.ProductPage;
                    break;
                case ReportParams._AgentType.AT_Recoverit:
                    temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c1", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_VideoRepairOrderPage:
                    // The repair-product order pages first try a named item. An empty result,
                    // which StringInfo also returns on a failed read, falls back to a redirect
                    // built from PID.
                    temp = CustomizeClient.StringInfo("VideoRepairOrderPage");
                    if (temp == "")
                        temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c3", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_PhotoRepairOrderPage:
                    temp = CustomizeClient.StringInfo("PhotoRepairOrderPage");
                    if (temp == "")
                        temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c4", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_RepairToolkitOrderPage:
                    temp = CustomizeClient.StringInfo("RepairToolkitOrderPage");
                    if (temp == "")
                        temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c5", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_DocumentRepairOrderPage:
                    temp = CustomizeClient.StringInfo("DocumentRepairOrderPage");
                    if (temp == "")
                        temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c6", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_AudioRepairOrderPage:
                    temp = CustomizeClient.StringInfo("AudioRepairOrderPage");
                    if (temp == "")
                        temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c10", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_UpdateToolkitOrderPage:
                    temp = CustomizeClient.StringInfo("UpdateToolkitOrderPage");
                    if (temp == "")
                        temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c11", CustomizeClient.PID);
                    break;
                case ReportParams._AgentType.AT_NPSJump:
                    temp = string.Format("http://cbs.redirect.example/go.php?pid={0:s}&m=c12", CustomizeClient.PID);
                    break;
                // AT_NONE, the default when /AgentType is absent, lands here along with any
                // integer outside the enum, and leaves temp empty.
                default:
                    break;
            }
            // An empty value, from the default branch or from an unset item, opens nothing.
            if(!string.IsNullOrEmpty(temp))
                CustomizeClient.OpenUrl(temp);
        }

    }
}
