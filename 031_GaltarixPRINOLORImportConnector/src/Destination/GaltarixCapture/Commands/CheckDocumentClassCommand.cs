/*
 * Checks that the destination's configured document class exists within its batch class, but only
 * when the destination creates documents and the document class is not "$Unclasified$"; otherwise
 * the check passes without a lookup. A null lookup result or an exception raises a global error
 * that names the batch class, document class and destination, and Execute returns false.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class CheckDocumentClassCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private DestinationConfig _config;

        private Logger _logger = Logger.GetLoggerInstance(typeof(CheckBatchClassCommand));

        public CheckDocumentClassCommand (DestinationConfig config)
        {
            _config = config;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            try
            {
                // Configurations that create no documents, or that use the "$Unclasified$" name,
                // pass without any metadata lookup.
                if (_config.DoCreateDocument() && _config.DocumentClass != "$Unclasified$")
                {
                    ACFaxShare.AscentCaptureData.DocumentClass docClass =
                        ACMetadataWrapper.GetDocumentClass(_config.BatchClass, _config.DocumentClass);
                    if (docClass != null)
                        return true;

                    OnGlobalError(GLOBAL_ERROR_DOC_CLASS_DOES_NOT_EXIST, _config.BatchClass + "." + _config.DocumentClass + " for desination " + _config.DestinationName);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                OnGlobalError(GLOBAL_ERROR_DOC_CLASS_DOES_NOT_EXIST, _config.BatchClass + "." + _config.DocumentClass + " for desination " + _config.DestinationName);
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not check document class:" + _config.BatchClass + "." + _config.DocumentClass + " for desination " + _config.DestinationName, ex);
                return false;
            }
        }

        #endregion
    }
}
