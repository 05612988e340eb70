/*
 * Execute returns false for a message whose confirm status is already CONFIRMED_DEL or
 * CONFIRMED_IGNORE and true for any other status, without recording an error code.
 */
using Galtarix.PRINOLOR.ImportConnector;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class InitializeMessageCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        Message _message;
        public InitializeMessageCommand(Message message) {
            _message = message;
        }

        #region IGaltarixCaptureCommand Members

        public bool Execute()
        {
            if (_message.ConfirmStatus == eMessageStatus.CONFIRMED_DEL || _message.ConfirmStatus == eMessageStatus.CONFIRMED_IGNORE) {
                return false;
            }
            
            return true;
        }

        #endregion
    }
}
