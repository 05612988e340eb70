using System;
using System.Linq;
using System.Text;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Command for closing a batch
	/// </summary>
	internal class CloseBatchCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
		#region members & constructor
		private GaltarixCaptureImportWrapper _importer;
		private ProcessMessageResult _result;
		private Logger _logger = Logger.GetLoggerInstance(typeof(CloseBatchCommand));
		private DestinationConfig _config;
		private int _connectionId;
        private bool isDocConvertionError = false, isImportMappingError = false, isReceptionError=false, isVRSError = false;

        public CloseBatchCommand(GaltarixCaptureImportWrapper importer, ProcessMessageResult result, DestinationConfig config, int connectionId)
		{
			this._importer = importer;
			this._result = result;
			this._config = config;            
            this._connectionId = connectionId;
		}
		#endregion

		#region interface implementation
		/// <summary>
		/// Closes the batch, or sends it to QC when faults are configured to do so; deletes it when
		/// neither succeeds, then updates lock states and creates alert batches for messages sent
		/// to QC.
		/// </summary>
		public bool Execute()
		{
			bool res = false;

			this._logger.Info("AtleastOneSucceded=" + this._result.AtleastOneSucceded());

			// Assumes at least one processed message; an empty list throws here.
			string batchName = this._result.ProcessedMessages[0].BatchName;
			string faultStrings = string.Empty;
			ILockStore lockStore = LockStoreFactory.GetLockStore(_connectionId);
            _logger.Info(string.Format("Attempting to finalize batch {0} in Galtarix Capture", batchName));

			//lock all messages so that they cannot be unlocked by a nightly cleanup process
			foreach (Messages.Message msg in this._result.ProcessedMessages)
			{
				lockStore.UpdateMessageStatus(msg.GetCurrentTransferID(), MessageLockStatus.AddPagesMsg);
				if (msg.ConfirmStatus == eMessageStatus.Rejected || msg.ConfirmStatus == eMessageStatus.DelayedSent2KC)
				{
					//Check if any of the attachs had conversion or import errors. if true mark the batch for 2QC
					string msgFaults;
					if (this.ContainsFaults(msg,out msgFaults))
					{
						_logger.Info(string.Format("Message {0} contains faults.", msg.MessageId));
						faultStrings += msgFaults;
						
					}
				}
				//Reject the message if all of its imported attachments consist of blank pages only
				if (msg.ConfirmStatus != eMessageStatus.Sent2QC)
				{
					if (msg.BodyAttachments != null && msg.BodyAttachments.Count > 0)
					{
						bool isOtherThanBlankPage = false;
						bool isBlankPage = false;
						foreach (Attachment att in msg.BodyAttachments)
						{
							_logger.Debug(string.Format("BlankPageCheck: File={0}, DoImport={1}, IsOriginal={2}, IsOrigCpy={3}, IsOrigEml={4}, IsIma.ge={5}, IsRootXml={6}, ConvErr={7}",
								att.LongOrBinaryFileName, att.DoImport, att.IsOriginal, att.isOriginalCopy, att.IsOriginalEml, att.IsImage, att.rootXml != null, att.DocConversionError));

							if (att.DoImport)
							{
								// Originals saved to disk are not counted, so they cannot hide a
								// message whose real attachments are all blank.
								if (_config.SaveOriginals2Disk == false || !BatchCommandFactory.IsProcessedAsOriginal(_config, att))
								{
									// this is neiher payload, nor original attachment, nor original copy 
									if (att.pageInfo != null && att.pageInfo.IsDeleted)
									{
										// blank page
										isBlankPage = true;
										_logger.Info(string.Format("BlankPageCheck: All pages of {0} are blank", att.LongOrBinaryFileName));
									}
									else
									{
										isOtherThanBlankPage = true;
									}
								}
							}
						}
						_logger.Debug(string.Format("BlankPageCheck: Checked {0} attachement(s): ImportedPages={1}, RemovedPages={2}", msg.BodyAttachments.Count, isOtherThanBlankPage, isBlankPage));
						// Rejects only when at least one imported attachment was fully blank and
						// none had content; a message with no imported attachments is left as it
						// is.
						if (isBlankPage)
						{
							if (!isOtherThanBlankPage)
							{
								// Only if its blank and not other pages exist, we Reject the message
								string ErrorDesc = GaltarixCaptureCommandBase.ResolveErrorCode(MESSAGE_ERROR_VRS_BLANK_PAGES);
								msg.SetRejected(ErrorDesc);
								this._logger.Warn(ErrorDesc);
							}
						}
					} // if has attachments
				}
			} // foreach message

			// closing batch in any case - we need to have some kind of an audit trail in KC
			// just in error case we'll communicate the list of errors and send it to a special queue
			if (((isDocConvertionError && _config.Send2QCOnError) || ((isImportMappingError && _config.MsgImportMode == eMsgImportMode.ContinueImportAndSendToQC) 
                || (isReceptionError && _config.MsgImportMode_ReceptionError == eMsgImportMode_RecptionError.ContinueImportAndSendToQC)))
				)
			{
				//Send to QC on faults check turned on and faults detected.
				Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(), "Sending batch to QC. " + faultStrings, EventLogID.TCM_AEF_SENDING_BATCH_2_QC_WARNING);

				string msg2SQQc = string.Empty;
				if (isDocConvertionError)
					msg2SQQc += System.Environment.NewLine + "One or more documents in the batch contain document conversion errors.";
				if (isImportMappingError)
                    msg2SQQc += System.Environment.NewLine + "Message contains Fields which cannot be mapped";
                if (isVRSError)
                    msg2SQQc += System.Environment.NewLine + "VRS processing failed for one or more documents in the batch";
                if (isReceptionError)
                    msg2SQQc += System.Environment.NewLine + "Message received with Reception Errors";

				res = this._importer.SendBatch2QC(msg2SQQc, false);
				if (!res)
				{
					this.OnGlobalError(GLOBAL_ERROR_CANNOT_CLOSE_BATCH);
					// in case sending batch to QC failed, there is something broken with KC
					// we just treat this as an error in closing the batch
					// this will result in making all the messages "delayed 2kc"
					// so that the import will try again (after 5 mins) to import and close the batch
					foreach (Messages.Message msg in this._result.ProcessedMessages)
					{
						this.OnMessageError(msg, GLOBAL_ERROR_CANNOT_CLOSE_BATCH);
					}
				}
			}
			else if (this._result.AtleastOneSucceded())
			{
				// this is the only place where batch is closed, and it may only be called once in the execution
				// of this application, otherwise every next call will fail : see defect 308699 for the detailed explanation
				// at this point, there should be no "delayed2kc" messages left. in the worst case, every message should either be "imported" or rejected
				res = this._importer.CloseBatch();
				if (!res)
				{
					this.OnGlobalError(GLOBAL_ERROR_CANNOT_CLOSE_BATCH);
					foreach (Messages.Message msg in this._result.ProcessedMessages)
					{
						// dont call on message error for the blank pages
						if (msg.ConfirmStatus != eMessageStatus.Sent2QC)
						{
							this.OnMessageError(msg, GLOBAL_ERROR_CANNOT_CLOSE_BATCH);
						}
					}
				}
			}

			if (res)
				this._logger.Info(string.Format("Batch {0} created successfuly.", batchName));
			else
			{
				// Runs after a failed close or QC send too, so a broken batch is not left open.
				this._importer.DeleteBatch();
				this._logger.Error("The batch was deleted as it either could not be closed or there was no successfully imported message at all.");
			}

			// update message import status
			foreach (Messages.Message msg in this._result.ProcessedMessages)
			{
				if (msg.ConfirmStatus == eMessageStatus.Rejected || msg.ConfirmStatus == eMessageStatus.DelayedSent2KC)
				{
					lockStore.UpdateMessageStatus(msg.GetCurrentTransferID(), MessageLockStatus.ImportMsgWithErrorPages);
				}
				if (msg.ConfirmStatus == eMessageStatus.Sent2QC && _config.CreateEmptyAlertQCBatch)
				{
                    Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Creating alert batch for message ID=" + msg.MessageId);

					// create Alert batch with a single error page
					// and attach it over the failing message
					bool dummy = false;
					// The alert batch is created through the same importer, so the importer's
					// current batch changes; the ID is read right after creation for that reason.
					this._importer.CreateBatch(_config.BatchClass, msg.MessageId, msg.BatchPriority, ref dummy);

					System.Text.StringBuilder messageToQC = new System.Text.StringBuilder();
					messageToQC.Append("The message could not be imported into KC and has been rejected. " + System.Environment.NewLine);

					// remember the created batch ID before it is overwritten when attaching it to the message
					string alertBatchId = this._importer.GetBatchId();

					if (BrandProviderRegistry.IsPRINOLOR)
					{
						messageToQC.Append("Message ID: " + msg.MessageId);
						messageToQC.Append(", Message file name: " + msg.MessageFileName);
					}
					else
					{
						messageToQC.Append("Link to the message: " + msg.ViewUrl);
					}
                    if (this._importer.SendBatch2QC(messageToQC.ToString(), true))
					{
                        Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Alert batch created");
                        // The archived batch ID for this message is set to the alert batch, and
                        // only when sending it to QC succeeded.
                        msg.Fields[BrandProviderRegistry.Instance().MESSAGE_ARCHIVE_FIELD_BATCH_ID] = alertBatchId;
					}
					else
					{
                        Galtarix.PRINOLOR.ImportConnector.Config.Logging.LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not create alert batch");
					}

				}
			}

			return res;
		}
		#endregion

		#region internal methods
		/// <summary>
		/// Also writes ConfirmStatusDescription and sets instance flags; the flags are never reset,
		/// so one faulty message sets them for the whole batch.
		/// </summary>
		private bool ContainsFaults(Messages.Message _message, out string faultStrings)
		{
			System.Text.StringBuilder resText = new System.Text.StringBuilder("");
			// check for doc conversion errors in the atachments
			foreach (Messages.Attachment att in _message.BodyAttachments)
			{
				if (!string.IsNullOrEmpty(att.DocConversionError))
				{
					resText.Append(att.DocConversionError + "; ");
				}
			}

			// check for concatenation errors
			resText.Append(_message.ConcatenationError);
			faultStrings = resText.ToString();
            if (resText.Length > 0)
            {
                _message.ConfirmStatusDescription = "Message imported into Galtarix Capture (contains document conversion errors).";
                isDocConvertionError = true;
            }

            if (_message.isFaultMessage)
            {
                // Appends to the existing description, so without conversion errors the text
                // starts with this suffix.
                _message.ConfirmStatusDescription += " (contains field mapping errors).";
                isImportMappingError = true;
            }

            if (_message.doVRSFailed)
            {
                isVRSError = true;
                _message.ConfirmStatusDescription += "( " + _message.VRSErrorMsg + " )";
            }

            if (_message.ReceptionErrorLevel > 0)
            {
                isReceptionError = true;
                _message.ConfirmStatusDescription += "(contains Reception ErrorLevel " + _message.ReceptionErrorLevel + ")";
            }

            if(isDocConvertionError || isImportMappingError || isVRSError || isReceptionError)
			
				return true;
			
			return false;
		}

		#endregion
	}
}
