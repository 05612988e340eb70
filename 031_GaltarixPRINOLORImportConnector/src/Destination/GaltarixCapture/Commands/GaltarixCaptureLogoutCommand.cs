/*
 * Ends the capture session after processing when one of three conditions holds: the logout is
 * forced, the importer registry says importers are not kept alive, or the session has outlived the
 * recycle timeout from the settings. Exceptions are logged and swallowed, and Execute always
 * returns true, so a failed logout never fails the message.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using System;
using System.Linq;
using System.ServiceProcess;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class GaltarixCaptureLogoutCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private GaltarixCaptureImportWrapper _importer;
        private DestinationConfig _config;
        private bool _forceLogout;

        private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(GaltarixCaptureLogoutCommand));

        public GaltarixCaptureLogoutCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, bool forceLogout)
        {
            this._importer = importer;
            this._config = config;
            this._forceLogout = forceLogout;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            try
            {
                bool keepAlive = ImporterRegistry.Instance().KeepImporterAlive;
                bool needRecycle = false;
                int recycleInterval = Properties.Settings.Default.Galtarix_Scan_Recycle_Timeout;
                // A timeout of zero or less turns recycling off. Example: a timeout of 3600 and a
                // login 7200 seconds ago gives 7200 > 3600, so the session is recycled even with
                // keep-alive on.
                if (recycleInterval > 0)
                {
                    DateTime loginTime = this._importer.GetLoginTime();
                    if ((DateTime.Now - loginTime).TotalSeconds > recycleInterval)
                    {
                        needRecycle = true;
                    }
                }

                if (this._forceLogout || (!keepAlive || needRecycle))
                {

                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Logging out from KC.");
                    // Logout is only called on a live session, so running this command when
                    // already logged out does nothing beyond the log line.
                    if (this._importer.IsLoggedIn())
                    {
                        this._importer.Logout();
                    }
                }
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Logging out from KC failed.", ex);
            }
            return true;
        }

        #endregion
    }

}
