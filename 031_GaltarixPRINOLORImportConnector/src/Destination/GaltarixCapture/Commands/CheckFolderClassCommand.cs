/*
 * Checks that the destination's folder class exists in its batch class when the destination
 * creates folders. Otherwise it returns true without any lookup. A null lookup result or an
 * exception raises a global error and returns false, and the exception case is also logged.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class CheckFolderClassCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private DestinationConfig _config;

        private Logger _logger = Logger.GetLoggerInstance(typeof(CheckBatchClassCommand));

        public CheckFolderClassCommand (DestinationConfig config)
        {
            _config = config;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            try
            {
                // Only configurations that create folders need the class to exist. Returning true
                // in the else branch lets the caller go on with no folder work.
                if (_config.DoCreateFolder())
                {
                    ACFaxShare.AscentCaptureData.FolderClass folderClass = ACMetadataWrapper.GetFolderClass(_config.BatchClass, _config.FolderClass);
                    if (folderClass != null)
                        return true;

                    OnGlobalError(GLOBAL_ERROR_FOLDER_CLASS_DOES_NOT_EXIST, _config.BatchClass + "." + _config.DocumentClass + "." + _config.FolderClass + " for destination " + _config.DestinationName);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // An exception during the lookup stops the caller in the same way as a null
                // result, through the same global error.
                OnGlobalError(GLOBAL_ERROR_FOLDER_CLASS_DOES_NOT_EXIST, _config.BatchClass + "." + _config.DocumentClass + "." + _config.FolderClass + " for destination " + _config.DestinationName);
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not check folder class:" + _config.BatchClass + "." + _config.DocumentClass + "." + _config.FolderClass + " for destination " + _config.DestinationName, ex);
                return false;
            }
        }

        #endregion
    }
}
