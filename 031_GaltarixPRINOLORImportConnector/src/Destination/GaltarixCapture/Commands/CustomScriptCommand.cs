/*
 * Logs the state of a message after document scripting. When a script object is present it dumps
 * the mapped index, batch and folder fields and a serialized copy of the message; otherwise it
 * logs that no script was found. The constructor is protected, so only derived commands create it,
 * and Execute is virtual for them to extend. Execute always returns true.
 */
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class CustomScriptCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        protected Message _message;
        protected IDocumentScript2 _docScript;

        protected CustomScriptCommand(Message message, IDocumentScript2 docScript)
		{
			_message = message;
			_docScript = docScript;            
		}

        #region IGaltarixCaptureCommand Members

        public virtual bool Execute()
        {
            if (_docScript != null)
            {
                LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Dumping message after custom script ...");
                LogRegistry.GetLoggerInstance().DumpValues(this.GetType(), _message.MappedIndexFields, "Dumping index fields ...");
                LogRegistry.GetLoggerInstance().DumpValues(this.GetType(), _message.MappedBatchFields, "Dumping batch fields...");
                LogRegistry.GetLoggerInstance().DumpValues(this.GetType(), _message.MappedFolderFields, "Dumping folder fields...");
                LogRegistry.GetLoggerInstance().DumpSerializable(this.GetType(), _message, typeof(Message), "Dumping message ...");
            }
            else
            {
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "No document script found ...");
            }            
            return true;
        }

        #endregion
    }

}
