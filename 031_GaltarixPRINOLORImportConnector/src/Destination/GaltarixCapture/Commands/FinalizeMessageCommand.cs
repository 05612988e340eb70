using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    /// <summary>
    /// Sets a message's final status and then either releases or rolls back the folders and
    /// documents created for it.
    /// </summary>
    internal class FinalizeMessageCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private Message _message;
        private DestinationConfig _config;
        private GaltarixCaptureImportWrapper _importer;
        private Attachment2DocAssignments _att2Doc;
        private bool _usePageImportOptimization;

        private ILogger _logger = LogRegistry.GetLoggerInstance();

        public FinalizeMessageCommand(GaltarixCaptureImportWrapper importer, Message message, DestinationConfig config, Attachment2DocAssignments att2Doc, bool usePageImportOptimization)
        {
            _message = message;
            _config = config;
            _importer = importer;
            _att2Doc = att2Doc;
            _usePageImportOptimization = usePageImportOptimization;
        }

        #region IGaltarixCaptureCommand Members

        /// <summary>
        /// Finalizes contents of a galtarix batch
        /// </summary>
        public bool Execute()
        {
            _logger.LogInfo(GetType(), "Finalizing message import ...");
            _logger.LogInfo(GetType(), "Message status ", _message.ConfirmStatus.ToString());

            //
            // In case the message has been rejected, delayed or its an error status, rollback the import of
            // the message in Galtarix Capture
            //
            if ((_message.ConfirmStatus != eMessageStatus.MSG_REJECTED)
                  && (_message.ConfirmStatus != eMessageStatus.MSG_DELAYED)
                  && (_message.ConfirmStatus != eMessageStatus.MSG_ERROR) )
            {
                // TerminateMessages chooses between confirming the message and passing it on to
                // the next node.
                if (!_usePageImportOptimization)    // when standard import is used message status must be set here (if optimized import is used, status is set in ImportAttachmentsCommand)
                {
                    if (_config.TerminateMessages)
                    {
                        _message.SetConfirmed("Message imported into Galtarix Capture.");
                    }
                    else
                    {
                        _message.SetNextNode("Message imported into Galtarix Capture.");
                    }
                }
 
                // Please do not remove this code otherwise clumsy imports will occur
                _importer.ReleaseFoldersAndDocuments();                
            }
            else
            {
                _logger.LogInfo(GetType(), "Rolling back created documents and folders");
                _importer.Rollback();
            }
            // Always returns true; rollback and release failures are not reported through the
            // result.
            return true;
        }

        #endregion
    }
}
