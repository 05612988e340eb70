/*
 * Creates the capture document for one message, tags it with storage strings, and turns a failed
 * creation into a message error. Creation runs only when the destination config asks for documents
 * or the XML mapping mode is XmlAutoImport or Generic. Otherwise Execute returns true without
 * touching the importer. A failure is reported as a plain document error when the requested form
 * type is the configured one, and as a delay error otherwise, so a message naming an unknown form
 * type is held back rather than rejected.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class CreateDocumentCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private GaltarixCaptureImportWrapper _importer;
        private DestinationConfig _config;
        private Messages.Message _message;
        private String _docClassName;
        private String _formType;
        private bool _move2Folder;
        private Attachment2DocAssignments _att2Doc;

        private Logger _logger = Logger.GetLoggerInstance(typeof(CreateDocumentCommand));

        public CreateDocumentCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, String docClassName, String formType, bool move2Folder,
            Messages.Message message, Attachment2DocAssignments att2Doc)
        {
            this._importer = importer;
            this._config = config;
            this._message = message;
            this._docClassName = docClassName;
            this._formType = formType;
            this._move2Folder = move2Folder;
            this._att2Doc = att2Doc;
        }

        /// <summary>
        /// Same as the other constructor but with no attachment-to-document assignments, so
        /// _att2Doc is null.
        /// </summary>
        public CreateDocumentCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, String docClassName, String formType, bool move2Folder,
            Messages.Message message)
        {
            this._importer = importer;
            this._config = config;
            this._message = message;
            this._docClassName = docClassName;
            this._formType = formType;
            this._move2Folder = move2Folder;
            this._att2Doc = null;
        }

        #region IGaltarixCaptureCommand Members

        /// <summary>
        /// Returns the result of CreateDocument, or true when no document was due.
        /// </summary>
        public bool Execute()
        {
            bool isok = true;
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Document Class={0}", this._docClassName);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Form Type={0}", this._formType);
            if (this._config.DoCreateDocument() || this._config.XmlMappingMode == eXmlMappingMode.XmlAutoImport ||
                this._config.XmlMappingMode == eXmlMappingMode.Generic)
            {
                // "$Undefined$", null and an empty form type are all passed to CreateDocument as
                // an empty type name.
                String typeName = (this._formType == "$Undefined$" || string.IsNullOrEmpty(this._formType)) ? "" : this._formType;
                isok = this._importer.CreateDocument(typeName, this._move2Folder);

                // Storage strings are written right after CreateDocument whether or not it
                // succeeded. The flag is stored as the text of the bool, "True" or "False".
                this._importer.WriteDocumentStorageString("ED_CSS_DocPerAttachment", this._config.CreateDocPerAttachment.ToString());
                this.WriteCustomStorageStrings(this._importer.GetDocument(), CSS_TARGET.Document, this._importer, this._message);
            }
            if (!isok)
            {
                // Example: config form type "Invoice" and message form type "Invoice" gives
                // OnMessageError, while message form type "Order" gives OnMessageDelayError.
                if (this._config.FormType == this._formType)
                {
                    this.OnMessageError(this._message, EventLogID.TCM_AEF_KC_PLUGIN_ERR_DOC_BUILDER_CREATE_DOCUMENT);
                    this._logger.Error("Cannot create document for Form Type " + this._formType);
                }
                else
                {
                    this.OnMessageDelayError(this._message, EventLogID.TCM_MSGBUILDER_FORMTYPE_NOT_FOUND);
                    this._logger.Error("FormType " + this._formType + " for XmlAutoImport or generic Xml mapping doesn't exist. Delay the message(s)");
                }

            }
            return isok;
        }

        #endregion
    }
}
