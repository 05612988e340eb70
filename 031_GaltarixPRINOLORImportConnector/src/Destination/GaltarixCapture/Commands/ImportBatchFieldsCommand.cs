/*
 * Writes the message's mapped batch field values into the importer's batch fields through the base
 * class ImportBatchFields. On failure it raises a message error with the ErrorStringId held by the
 * message and returns false; otherwise it returns true.
 */
using System.ServiceProcess;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class ImportBatchFieldsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private Message _msg;
        private DestinationConfig _config;
        private GaltarixCaptureImportWrapper _importer;

        private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(ImportIndexFieldsCommand));

        public ImportBatchFieldsCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, Message msg)
        {
            this._msg = msg;
            this._config = config;
            this._importer = importer;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            // MappedBatchFields is the dictionary built by MapBatchFieldsCommand, keyed
            // case-insensitively by destination field name.
            bool isok = ImportBatchFields(_msg, _msg.MappedBatchFields, _importer.GetBatchFields());
            if (!isok)
            {
                this.OnMessageError(_msg, _msg.ErrorStringId);
                _logger.Error("Cannot set batch field values.");
            }
            return isok;
        }

        #endregion
    }
}
