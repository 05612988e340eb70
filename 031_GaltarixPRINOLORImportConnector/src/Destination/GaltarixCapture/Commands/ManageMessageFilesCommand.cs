using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galtarix.PRINOLOR.ImportConnector;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Lets the document script rework the message's body attachments before the base script
	/// command runs.
	/// </summary>
	class ManageMessageFilesCommand : CustomScriptCommand
	{
		private DestinationConfig _destConfig;
		public ManageMessageFilesCommand(Message message, IDocumentScript2 docScript, DestinationConfig destConfig)
			: base(message, docScript)
		{
			_destConfig = destConfig;
		}

		#region IGaltarixCaptureCommand Members
		public override bool Execute()
		{
			if (_docScript != null)
			{
				LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Running ManageMessageFiles ...");
				try
				{
					ReadonlyMessage rMessage = new ReadonlyMessage(this._message);
					rMessage.DestConfig = _destConfig;
					//Get body attachment split in 2 lists ...
					List<Attachment> bodyAttachments = _message.BodyAttachments.FindAll(att => !(att.IsBody));
					List<Attachment> bodyTypeAttachments = _message.BodyAttachments.FindAll(att => (att.IsBody));

					_docScript.ManageMessageFiles(rMessage, bodyTypeAttachments, bodyAttachments, null);

					//Clear body attachments ... we will add script modified tems, at the end ...
					_message.BodyAttachments.Clear();
					// With ALL_BODY_LAST the non-body attachments come first; with any other
					// option the body attachments come first.
					if(_destConfig.ImportContentOption == "ALL_BODY_LAST")
					{
						_message.BodyAttachments.AddRange(bodyAttachments);
						_message.BodyAttachments.AddRange(bodyTypeAttachments);
					}
					else
					{
						_message.BodyAttachments.AddRange(bodyTypeAttachments);
						_message.BodyAttachments.AddRange(bodyAttachments);
					}

					String importFolderToBeDeleted = null;
					bool keepImportFolder = false;
					//Check new files copied in input folder ... if query created queueId == 0 then make them part of current queueId...
					foreach(Attachment att in _message.BodyAttachments)
					{
						// Only attachments with QueueId 0 are adopted: they are moved into this
						// message's temp folder, and their old reference folder is noted for
						// deletion.
						if(att.QueueId != _message.QueueId && att.QueueId == 0)
						{
							//Compute other queueid folder to be delete... if still exists...
							importFolderToBeDeleted = Attachment.GetReferencefolder(Convert.ToInt32(_destConfig.Id.ToString() + att.QueueId.ToString()));
							String orgFilePath = att.FilePath;
							att.QueueId = _message.QueueId;
							String seedTempFile = Attachment.GetTempFile(Path.GetFileName(att.FilePath), att.QueueId);
							try
							{
								if (!Directory.Exists(Path.GetDirectoryName(seedTempFile)))
								{
									Directory.CreateDirectory(Path.GetDirectoryName(seedTempFile));
								}
								File.Move(orgFilePath, seedTempFile);
								att.FilePath = seedTempFile;
							}
							catch (Exception ex)
							{
								// A failed move leaves the attachment on its original path (with
								// the new QueueId), so its old folder must be kept.
								keepImportFolder = true;
								LogRegistry.GetLoggerInstance().LogError(this.GetType(), "File Copy FAILED with Exception: ", ex);
							}
						} //if(att.QueueId != _message.QueueId) ends
					} //foreach(Attachment att in _message.BodyAttachments) ends
					//Now check the id and delete other folder...
					if(!String.IsNullOrEmpty(importFolderToBeDeleted) && !keepImportFolder)
					{
						if(Directory.Exists(importFolderToBeDeleted))
							Directory.Delete(importFolderToBeDeleted, true);
					}
				} //try ends
				catch (ScriptException ex)
				{
					// The script exception rejects the message but does not return, so
					// base.Execute still runs.
					OnScriptCustomError(_message, ex.Message);
					LogRegistry.GetLoggerInstance().LogError(this.GetType(), "A script exception has been thrown from script ManageMessageFiles ... ", ex);
					//Do not stop here ... allow message to go thrue destination
				}
				catch (ScriptIgnoreMessageException sime)
				{
					// The message is marked as ignored and processing stops here.
					OnScriptIgnoreException(_message, sime.Message, sime.DoNotifyArchive);
					LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Message ignore exception thrown from script. The message will be discarded and confirmed ... " + sime.Message);
					return false;
				}
				catch(Exception ex) 
				{
					OnMessageError(_message, MESSAGE_ERROR_CUSTOM_SCRIPT_FAILED);
					LogRegistry.GetLoggerInstance().LogError(this.GetType(), "An exception occured in ManageMessageFiles script ... ", ex);
					return false;
				}
			} //if(_docScript != null) ends
			
			return base.Execute();
		} //Execute method ends

		#endregion
	} //class ManageMessageFilesCommand ends
} //Namespace ends
