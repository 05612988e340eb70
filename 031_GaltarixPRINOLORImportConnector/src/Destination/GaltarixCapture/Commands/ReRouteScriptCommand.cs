/*
 * Runs the ReRoute script on a message before import and stores the status it returns on the
 * message. Attachments that carry QueueId 0 after the script are then moved into temp files under
 * the message's QueueId, and the folder they came from is deleted. Exceptions are mapped to
 * message states: an ignore exception discards the message, a script exception sets a custom
 * error, and anything else marks the script as failed. Each of these makes Execute return false.
 */
#region Imports
using System;

using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;

using Galtarix.PRINOLOR.ImportConnector.Scripting;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

using ErrorCode = Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands.ErrorCode;
using System.IO;
#endregion

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    /// <summary>
    /// Executes the special ReRoute script.
    /// An exception in the script rejects the message.
    /// </summary>
    internal class ReRouteScriptCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
        protected Message _message;
        protected IReRouteScript _reRouteScript;
        protected Config.DestinationConfig _destConfig;

        /// <summary>
        /// The destination config is placed on the message before the script runs, so it travels
        /// with the message passed to ReRoute.
        /// </summary>
        public ReRouteScriptCommand(Message message, IReRouteScript reRouteScript, Config.DestinationConfig destConfig)
		{
			_message = message;
			_reRouteScript = reRouteScript;
            _message.destConfig = destConfig;
        }

		#region IGaltarixCaptureCommand Members

		/// <summary>
		/// With no script set, Execute returns true and the message passes on unchanged.
		/// </summary>
		public bool Execute()
		{
			if (_reRouteScript != null)
			{
				LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Running reRouting script before message import ...");

				try
				{
					_message.ScriptStatus = _reRouteScript.ReRoute(_message,null);

                    //Moving reRouted files to CS Temporary Folder
                    string tempFolder = null;

                    foreach (Galtarix.PRINOLOR.ImportConnector.Messages.Attachment att in _message.BodyAttachments)
                    {
                        // Because the second test requires QueueId 0, an attachment is moved only
                        // when its QueueId is 0 and the message's QueueId is not. With message
                        // QueueId 42, such a file goes to a temp path for queue 42.
                        if (att.QueueId != _message.QueueId && att.QueueId == 0)
                        {
                            // The reference folder is looked up before QueueId is reassigned, so
                            // it is the folder for queue 0, while GetTempFile below uses the new
                            // QueueId.
                            tempFolder = Attachment.GetReferencefolder(att.QueueId);
                            string fileName = att.FilePath;
                            att.QueueId = _message.QueueId;
                            string movedFilesNewLocation = Attachment.GetTempFile(Path.GetFileName(att.FilePath), att.QueueId);
                            // Move the file to new destination
                            try
                            {
                                if (!Directory.Exists(Path.GetDirectoryName(movedFilesNewLocation)))
                                    Directory.CreateDirectory(Path.GetDirectoryName(movedFilesNewLocation));
                                // A failed move restores QueueId and rejects the message,
                                // so the old folder is not deleted.
                                File.Move(fileName, movedFilesNewLocation);
                                att.FilePath = movedFilesNewLocation;
                            }
                            catch (Exception ex)
                            {
                                LogRegistry.GetLoggerInstance().LogError(GetType(), "File Copy FAILED with Exception: ", ex);
                                att.QueueId = 0;
                                throw;
                            }
                        }
                    }

                    //SI-6641-Deleting tempFolder that releates to previous SessionData
                    if (!String.IsNullOrEmpty(tempFolder) && Directory.Exists(tempFolder))

                    {
                        // tempFolder is set only when at least one attachment was moved, and the
                        // folder is removed recursively with all its contents.
                        Directory.Delete(tempFolder, true);
                    }

                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "reRouting returned:" + _message.ScriptStatus.ToString());
				}
                catch (ScriptIgnoreMessageException refuseEx)
				{
					// OnScriptIgnoreException receives the archive-notify flag carried by the
					// exception.
					OnScriptIgnoreException(_message, refuseEx.Message, refuseEx.DoNotifyArchive);

					// we not set OnMessageError() but simple return
					// -> Ignore due code, or pass on in the pipeline
					LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Message ignore exception thrown from ReRoute script. The message will be discarded and confirmed ... " + refuseEx.Message);
					return false;
				}
                catch (ScriptException scriptEx)
				{
					OnScriptCustomError(_message, scriptEx.Message);

					LogRegistry.GetLoggerInstance().LogError(GetType(), "A script exception has been thrown from script before message import ... {0}", scriptEx);
					return false;
				}
                catch (Exception e)
                {
                    // Rethrown move failures also land here, so a failed move marks the message
                    // with MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED.
                    OnMessageError(_message, MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED);
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "An exception occured in ReRoute script ... ", e);
                    return false;
                }
			}

			return true;
		}

		#endregion
	}
}
