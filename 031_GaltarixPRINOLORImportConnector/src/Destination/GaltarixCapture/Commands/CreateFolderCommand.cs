/*
 * Creates a folder of a given class through the shared import wrapper, optionally moving content
 * into it. It then writes the message's custom storage strings onto the folder the wrapper
 * reports. If creation fails, the outcome depends on whether the class is the destination's
 * configured folder class. For that class the message is marked as an error; for any other class
 * the message is delayed. When createFolder is false, nothing is created and Execute returns true.
 */
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.Common.DORVOLINLog;


namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class CreateFolderCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private GaltarixCaptureImportWrapper _importer;
        private DestinationConfig _config;
        private Message _message;
        /// <summary>
        /// Passed unchanged to the wrapper's CreateFolder.
        /// </summary>
        private bool _move2Folder;
        private bool _createFolder;
        private string _folderClassName;
        /// <summary>
        /// Set only by the second constructor, which otherwise matches the first; Execute does not
        /// read it.
        /// </summary>
        private Attachment2DocAssignments _att2Doc;

        private Logger _logger = Logger.GetLoggerInstance(typeof(CreateFolderCommand));

        public CreateFolderCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, string folderClassName, bool createFolder, bool move2Folder, Message message)
        {
            _importer = importer;
            _config = config;
            _folderClassName = folderClassName;
            _message = message;
            _move2Folder = move2Folder;
            _createFolder = createFolder;
            _att2Doc = null;
        }
        public CreateFolderCommand(GaltarixCaptureImportWrapper importer, DestinationConfig config, string folderClassName, bool createFolder, bool move2Folder, Message message, Attachment2DocAssignments att2Doc)
        {
            _importer = importer;
            _config = config;
            _folderClassName = folderClassName;
            _message = message;
            _move2Folder = move2Folder;
            _createFolder = createFolder;
            _att2Doc = att2Doc;
        }

        #region "IGaltarixCaptureCommand Members"

        /// <summary>
        /// Creates a folder on the parent document
        /// </summary>
        /// <returns>True if the folder was created or no folder had to be created</returns>
        public bool Execute()
        {
            // Starts as true so that skipping creation counts as success.
            bool result = true;

            //
            // Create the first folder if needed
            //
            if (_createFolder == true)
            {
                _logger.Info(string.Format("Creating folder for class {0}", _folderClassName));

                result = _importer.CreateFolder(_folderClassName, _move2Folder);
                // Runs right after CreateFolder whatever its result, using the folder read back
                // from the wrapper.
                WriteCustomStorageStrings(_importer.GetFolder(), CSS_TARGET.Folder, _importer, _message);
            }

            if (result == false)
            {
                // Example: with configured folder class "F", a failure creating "F" marks the
                // message as an error, while a failure creating "G" from an XML mapping delays the
                // message.
                if (_folderClassName == _config.FolderClass)
                {
                    OnMessageError(_message, GLOBAL_ERROR_CANNOT_CREATE_FODLER);
                    _logger.Error("Cannot create folder for Folder class ");
                }
                else
                {
                    OnMessageDelayError(_message, MESSAGE_ERROR_CANNOT_CREATE_FOLDER);
                    _logger.Error("Folderclass " + _folderClassName + " for XmlAutoImport or generic Xml mapping doesn't exist. Delay the message.");
                }
            }

            return result;
        }

        #endregion
    }
}
