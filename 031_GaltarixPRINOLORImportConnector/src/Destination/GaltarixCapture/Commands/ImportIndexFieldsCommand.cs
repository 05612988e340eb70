/*
 * Copies the message's mapped index field values into the current document's fields. This happens
 * only when documents are created and either a form type is to be assigned or the current document
 * already has one. In every other case Execute returns true without touching any field. A failed
 * import raises a message error with the message's ErrorStringId and returns false.
 */
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class ImportIndexFieldsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private Message _msg;
        private DestinationConfig _config;
        private GaltarixCaptureImportWrapper _importer;

        private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(ImportIndexFieldsCommand));
        
        public ImportIndexFieldsCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, Message msg)
        {
            this._msg = msg;
            this._config = config;
            this._importer = importer;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            bool isok = true;
            if (_config.DoCreateDocument())
            {
                // A null document short-circuits before the cast, and the cast to _Document is
                // what exposes FormType.
                if (_config.DoAssignFormType() || (_importer.GetDocument() != null && ((Galtarix.AscentCaptureModule._Document)_importer.GetDocument()).FormType != null))
                {
                    isok = this.ImportIndexFields(_msg, _msg.MappedIndexFields, _importer.GetDocumentFields());
                    if (!isok)
                    {
                        this.OnMessageError(_msg, _msg.ErrorStringId);
                        _logger.Error("Cannot set index field values.");
                    }
                }
            }
            return isok;
        }

        #endregion
    }
}
