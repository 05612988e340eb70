/*
 * Deletes the batch held by the shared import wrapper. Execute always returns true, so its result
 * never shows whether anything was deleted, and any exception from the wrapper reaches the caller.
 */
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;


namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class DeleteBatchCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private GaltarixCaptureImportWrapper _importer;

        private Logger _logger = Logger.GetLoggerInstance(typeof(DeleteBatchCommand));

        public DeleteBatchCommand(GaltarixCaptureImportWrapper importer)
        {
            _importer = importer;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            _importer.DeleteBatch();
            return true;
        }

        #endregion
    }
}
