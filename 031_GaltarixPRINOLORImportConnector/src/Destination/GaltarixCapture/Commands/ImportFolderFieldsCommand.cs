/*
 * Sets folder index field values in the batch from the message's mapped folder fields. It acts
 * only when folders are created by configuration or the batch already holds a folder; otherwise it
 * does nothing and reports success.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    partial class ImportFolderFieldsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        Message _msg;
        DestinationConfig _config;
        GaltarixCaptureImportWrapper _importer;

        private Logger _logger = Logger.GetLoggerInstance(typeof(ImportFolderFieldsCommand));


        public ImportFolderFieldsCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, Message msg)
        {
            _msg = msg;
            _config = config;
            _importer = importer;
        }

        public bool Execute()
        {

            bool success = true;
            /* check flag - no need to create folders, but just import the index values into the first folder found in the batch*/
            if (_config.DoCreateFolder() || _importer.GetFolder() != null)
            {
                //set the index field values
                success = ImportIndexFields(_msg, _msg.MappedFolderFields, _importer.GetFolderFields());
                // On failure, the message's own ErrorStringId is passed to OnMessageError and
                // false is returned.
                if (!success)
                {
                    OnMessageError(_msg, _msg.ErrorStringId);
                    _logger.Error("Cannot set index field values.");
                }
            }
            return success;
        }
    }
}
