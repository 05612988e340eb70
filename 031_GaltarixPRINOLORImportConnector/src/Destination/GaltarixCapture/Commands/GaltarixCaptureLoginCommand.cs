/*
 * Makes sure the importer holds a capture session before later commands use it. Execute logs in
 * only when not already logged in. A failed login raises a global error and returns false; an
 * existing or new session returns true.
 */
using System.ServiceProcess;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class GaltarixCaptureLoginCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private GaltarixCaptureImportWrapper _importer;
        private DestinationConfig _config;

        private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(GaltarixCaptureLoginCommand));

        public GaltarixCaptureLoginCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config)
        {
            this._importer = importer;
            this._config = config;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            if (!this._importer.IsLoggedIn())
            {
                if (!this._importer.Login())
                {
                    // OnGlobalError takes no message, so a login failure is not tied to the
                    // message being processed.
                    this.OnGlobalError(EventLogID.TCM_AEF_KC_PLUGIN_ERR_LOGIN_KC);
                    return false;
                }
                else
                {
                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Logon to KC successful.");
                    return true;
                }
            }
            return true;
        }

        #endregion
    }
}
