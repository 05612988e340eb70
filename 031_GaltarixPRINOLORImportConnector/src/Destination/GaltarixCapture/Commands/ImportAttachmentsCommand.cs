/*
 * Imports the attachments of several messages in one optimized pass through the import wrapper. It
 * then moves the original, eml and msg files next to the imported first pages and sets each
 * message's final status. If no message in the processing result is still not rejected, Execute
 * only queues temp files for deletion. Otherwise it builds one file list from the
 * attachment-to-document assignments, imports it, and uses the returned first-page names to name
 * the saved files. FinalizeMessages updates every message reached through the assignments or the
 * processing result, and a failed import or file move leaves them set to retry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Messages;


namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    internal class ImportAttachmentsCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        /// <summary>
        /// Processing result for the whole group. It supplies the not-rejected check and the
        /// processed messages that FinalizeMessages also updates.
        /// </summary>
        private ProcessMessageResult _result;
        private DestinationConfig _config;
        private GaltarixCaptureImportWrapper _importer;
        /// <summary>
        /// Assignments of attachment files to capture documents and folders. Their order must match
        /// the first-page names returned by the import, because the Handle methods pair them by
        /// index.
        /// </summary>
        private Attachment2DocAssignments _att2Doc;

        private ILogger _logger = LogRegistry.GetLoggerInstance();
        /// <summary>
        /// Read only for IsDebugEnabled. When debug logging is on, temp and original files are not
        /// queued for deletion and stay on disk.
        /// </summary>
        private Logger _log = Logger.GetLoggerInstance(typeof(ImportAttachmentsCommand));
        public ImportAttachmentsCommand(GaltarixCaptureImportWrapper importer, ProcessMessageResult result, DestinationConfig config, Attachment2DocAssignments att2Doc)
        {
            _config = config;
            _importer = importer;
            _att2Doc = att2Doc;
            _result = result;
        }

        #region IGaltarixCaptureCommand Members

        /// <summary>
        /// Returns true when nothing had to be imported or every step succeeded. A failed import
        /// returns false after setting messages to retry and raising a global error, and a failed
        /// file move returns false after setting messages to retry.
        /// </summary>
        public bool Execute()
        {
            string attachmentList = String.Empty;
            // AddImages fills this through the ref parameter with the path of each imported
            // attachment's first page.
            List<string> firstPageNamesList= new List<string> ();
            _logger.LogInfo(GetType(), "Optimized import of all attachments, AtleastOneNotRejected " + _result.AtleastOneNotRejected().ToString());
            if (_result.AtleastOneNotRejected())
            {
                // With no assignments, attachmentList stays empty, so control falls into the
                // failure branch below and a global error is raised.
                if (_att2Doc.GetAssignments().Count > 0)
                {
                    String filelist = _att2Doc.BuildAttachmentList();
                    _logger.LogInfo(GetType(), "ImportAttachmentsCommand: Trying to import attachement. Path = " + filelist);

                    // A null or empty return means the optimized import failed, and that is
                    // handled below.
                    attachmentList = _importer.AddImages(filelist , _att2Doc, ref firstPageNamesList);
                    _logger.LogInfo(GetType(), "ImportAttachmentsCommand: Import Successful.");
                }
            }
            else
            {
                // Every message was rejected, so nothing is imported and no status is changed
                // here. Temp files are queued for deletion only while debug logging is off.
                foreach (Attachment2DocAssignment att in _att2Doc.GetAssignments())
                {
                    //remove temp files
                    if (_log.IsDebugEnabled == false)
                    {
                        AddtempFileToDeleteList(att);
                    }
                }
                return true; // if no attachment is to be imported optimized, no further action is required
            }
            
            // attachmentList empty means optimized page import failed
            if (string.IsNullOrEmpty (attachmentList) == true)
            {
                 // Reached when there were no assignments or AddImages returned nothing.
                 _logger.LogInfo(GetType(), "optimized import of all attachments failed definitely");  
                 // actually, if we enter this point import already failed twice (first attempt with settings from batchclass);
                 // so perform rollback here and throw global error... 

                // add other messages to list
                FinalizeMessages(eMessageStatus.MSG_RETRY);
                // Raised after the retry statuses have already been set, so the messages can be
                // retried while the caller sees false.
                OnGlobalError(MESSAGE_ERROR_CANNOT_IMPORT_IMAGES);
                return false;      
            }
            // write original files back to fs  
            bool originalsSaved = true;
            // The three save steps are independent. originalsSaved is combined with &=, so any
            // failing step forces a retry, while the later steps still run.
            if (_config.SaveOriginals2Disk == true && _config.DocumentImportOptionOriginal == true)
            {
                originalsSaved &= HandleOriginals (firstPageNamesList);
            }

            if (_config.SaveOriginals2Disk == true && _config.DocumentImportOptionEml == true)
            {
                originalsSaved &= HandleEml(firstPageNamesList);
            }

            if (_config.SaveOriginals2Disk == true && _config.DocumentImportOptionMSG == true)
            {
                originalsSaved &= HandleMsg(firstPageNamesList);
            }
            // Example: originals move fine but moving an eml file throws, so originalsSaved
            // becomes false, every message is set to retry and Execute returns false.
            if (originalsSaved == false)
            {
                FinalizeMessages(eMessageStatus.MSG_RETRY);
                return false;
            }
            // Success path: each message that is not rejected or delayed is confirmed or passed to
            // the next node, according to TerminateMessages.
            FinalizeMessages(eMessageStatus.MSG_RECEIVED);
            return true;
        }

        #endregion

        /// <summary>
        /// Needs exactly one first-page name per assignment; a mismatch returns false before any
        /// file is moved, which leads to a retry. Each original is moved into its first page's
        /// directory under a name built from that first page.
        /// </summary>
        private bool HandleOriginals(List<string> firstPageNamesList)
        {
            if (firstPageNamesList.Count != _att2Doc.GetAssignments().Count)
            {
                _logger.LogInfo(GetType(), string.Format("Number of imported attachments ({0}) doesn't match with the number of imported first page names ({1}), perform retry", _att2Doc.GetAssignments().Count, firstPageNamesList.Count));
                return false;
            }

            int i = 0;

            // first rename all the original files of the imported attachments
            foreach (Attachment2DocAssignment att in _att2Doc.GetAssignments())
            {
                string orgFilePath = att._sOrigFilePath;
                string origFileExt = Path.GetExtension(orgFilePath);
                string dirName = Path.GetDirectoryName(firstPageNamesList[i]);
                string firstPageName = Path.GetFileNameWithoutExtension(firstPageNamesList[i]);
                // Example: first page "C:\imp\0001.tif" and original "mail.docx" give
                // "C:\imp\0001" + ORIGINAL_FILENAME_SUFFIX + ".docx".
                string origFileName = firstPageName + ImportImageCommand.ORIGINAL_FILENAME_SUFFIX + origFileExt;
                string origFilePath = Path.Combine(dirName, origFileName);

                // A missing original is skipped silently. i still advances, so later assignments
                // stay paired with their own first pages.
                if (File.Exists(orgFilePath) == true)
                {
                    try
                    {
                        // The existing target is deleted first because File.Move throws when the
                        // destination file already exists.
                        if (File.Exists(origFilePath) == true)
                        {
                            File.Delete(origFilePath);
                        }

                        File.Move(orgFilePath, origFilePath);
                        // The new path is stored on the document only when documents are created,
                        // under a key that ends with the first page name.
                        if (_config.DoCreateDocument () == true)  // document import optimized 
                        {
                             _importer.WriteDocumentStorageString(att.KCDocument, "ED_CSS_OriginalFileName" + firstPageName, origFilePath);  
                        }
                    }
                    catch (Exception e)
                    {
                        // Any delete or move failure stops the loop and returns false, and files
                        // already moved stay where they are.
                        LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not move original file", e);
                        return false;
                    }              
                }
                i++;
            }

            // now also rename the skipped original files (required when attachments are linked in separate documents)
            foreach (string origFilePath in _att2Doc.GetSkippedOriginals())
            {
                // Skipped originals have no first page of their own, so they go into the first
                // import's directory. The list is non-empty here because Execute only calls this
                // after importing at least one assignment and the count check has passed.
                string dirName = Path.GetDirectoryName(firstPageNamesList[0]);    // take path from first import

                string origFileExt = Path.GetExtension(origFilePath);
                // Numbering continues after the assignments. With 3 assignments i ends at 3, so
                // the first skipped original becomes "4" + suffix + extension, the next "5", and
                // so on.
                i = i + 1;
                string newFileName = i + ImportImageCommand.ORIGINAL_FILENAME_SUFFIX + origFileExt;
                string newFilePath = Path.Combine(dirName, newFileName);

                if (File.Exists(origFilePath) == true)
                {
                    try
                    {
                        if (File.Exists(newFilePath) == true)
                        {
                            File.Delete(newFilePath);
                        }

                        File.Move(origFilePath, newFilePath);
                    }
                    catch (Exception e)
                    {
                        LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not move original file", e);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Follows the same steps as HandleOriginals for each assignment's eml file, but it also
        /// accepts more first-page names than assignments. When folders are created, the new path
        /// is stored on the assignment's folder.
        /// </summary>
        private bool HandleEml(List<string> firstPageNamesList)
        {
            
            // An empty list or a list shorter than the assignments is rejected, as the loop indexes
            // it per assignment.
            if (firstPageNamesList.Count == 0 || firstPageNamesList.Count < _att2Doc.GetAssignments().Count)
            {
                _logger.LogInfo(GetType(), string.Format("Number of imported attachments ({0}) doesn't match with the number of imported first page names ({1}), perform retry", _att2Doc.GetAssignments().Count, firstPageNamesList.Count));
                return false;
            }

           int i = 0;
            // first rename all the original files of the imported attachments
            foreach (Attachment2DocAssignment att in _att2Doc.GetAssignments())
            {
                string emlFilePath = att._sEmlFilePath;
                string emlFileExt = Path.GetExtension(emlFilePath);
                string dirName = Path.GetDirectoryName(firstPageNamesList[i]);
                string firstPageName = Path.GetFileNameWithoutExtension(firstPageNamesList[i]);
                string newFilename = firstPageName + ImportImageCommand.EML_FILENAME_SUFFIX + emlFileExt;
                string newFilePath = Path.Combine(dirName, newFilename);

                // A missing eml file is skipped, and the index still advances to keep the pairing.
                if (File.Exists(emlFilePath) == true)
                {
                    try
                    {                        
                        if (File.Exists(newFilePath) == true)
                        {
                            File.Delete(newFilePath);
                        }

                        File.Move(emlFilePath, newFilePath);

                        // The folder storage key is fixed, unlike the document key in
                        // HandleOriginals, which includes the first page name.
                        if (_config.DoCreateFolder () == true) // folder import optimized
                        {
                            _importer.WriteFolderStorageString(att.KCFolder, "ED_CSS_OriginalFileName", newFilePath);
                        }
                          
                    }
                    catch (Exception e)
                    {
                        LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not move original file", e);
                        return false;
                    }
                
                }
                i++;
            }
            return true;
        }
        /// <summary>
        /// Follows the same steps as HandleEml for each assignment's msg file, builds the name with
        /// EML_FILENAME_SUFFIX, and writes the same folder storage string.
        /// </summary>
        private bool HandleMsg(List<string> firstPageNamesList)
        {
            if (firstPageNamesList.Count == 0 || firstPageNamesList.Count < _att2Doc.GetAssignments().Count)
            {
                _logger.LogInfo(GetType(), string.Format("Number of imported attachments ({0}) doesn't match with the number of imported first page names ({1}), perform retry", _att2Doc.GetAssignments().Count, firstPageNamesList.Count));
                return false;
            }

            int i = 0;
            // first rename all the original files of the imported attachments
            foreach (Attachment2DocAssignment att in _att2Doc.GetAssignments())
            {
                string msgFilePath = att._sMsgFilePath;
                string msgFileExt = Path.GetExtension(msgFilePath);
                string dirName = Path.GetDirectoryName(firstPageNamesList[i]);
                string firstPageName = Path.GetFileNameWithoutExtension(firstPageNamesList[i]);
                string newFilename = firstPageName + ImportImageCommand.EML_FILENAME_SUFFIX + msgFileExt;
                string newFilePath = Path.Combine(dirName, newFilename);


                // A missing msg file is skipped, and the index still advances.
                if (File.Exists(msgFilePath) == true)
                {
                    try
                    {
                        if (File.Exists(newFilePath) == true)
                        {
                            File.Delete(newFilePath);
                        }

                        File.Move(msgFilePath, newFilePath);

                        if (_config.DoCreateFolder() == true) // folder import optimized
                        {
                            _importer.WriteFolderStorageString(att.KCFolder, "ED_CSS_OriginalFileName", newFilePath);
                        }
                    }
                    catch (Exception e)
                    {
                        LogRegistry.GetLoggerInstance().LogError(this.GetType(), "Could not move original file", e);
                        return false;
                    }

                }
                i++;
            }
            return true;
        }
        /// <summary>
        /// Sets each message's status once. Messages reached through an assignment come first, then
        /// any other message in the processing result. processedMessagesList tracks them, so a
        /// message with several attachments is updated only once. Always returns true.
        /// </summary>
        private bool FinalizeMessages (eMessageStatus msgStatus)
        {
            List<Message> processedMessagesList = new System.Collections.Generic.List<Message>();
            foreach (Attachment2DocAssignment att in _att2Doc.GetAssignments())
            {
                Message msg = att._message;
                if (processedMessagesList.Contains(msg) == false)
                {
                    processedMessagesList.Add(msg);
                    SetMessageStatus(msg, msgStatus);   // don't merge if clause with if clause above (counting relies to that)
                }

                //remove temp files
                if (_log.IsDebugEnabled == false)
                {
                    AddtempFileToDeleteList (att);
                }
            }

            foreach (Message msg in _result.ProcessedMessages)
            {
                if (processedMessagesList.Contains(msg) == false)
                {
                    processedMessagesList.Add(msg);
                    // For messages not reached through any assignment, a retry pass leaves those
                    // already in error as errors instead of setting them to retry.
                    if (msgStatus == eMessageStatus.MSG_RETRY && msg.ConfirmStatus == eMessageStatus.MSG_ERROR)
                    {
                        SetMessageStatus(msg, eMessageStatus.MSG_ERROR); //as msgStatus is set to retry in case of any error, it needs to be differentiated here
                    }
                    else if (msgStatus == eMessageStatus.MSG_RECEIVED && msg.ConfirmStatus == eMessageStatus.MSG_ERROR && !System.String.IsNullOrEmpty(msg.ConfirmStatusDescription))
                    {
                        // The status is assigned directly, bypassing SetMessageStatus, so no
                        // confirm or next-node call is made for this message.
                        msg.ConfirmStatus = eMessageStatus.MSG_RECEIVED; // status is changed from ERROR to RECEIVED for managing -50257 exception.
                    }
                    else
                        SetMessageStatus(msg, msgStatus);   
                }
            }

            // unlock batches after action xmlupdate
            _att2Doc.ReleaseDocuments();
            return true;
        }

        /// <summary>
        /// Leaves rejected and delayed messages untouched. RETRY and REJECTED call the matching
        /// setter and ERROR changes nothing. Any other status, such as RECEIVED, confirms the
        /// message or passes it to the next node, according to TerminateMessages.
        /// </summary>
        private void SetMessageStatus(Message msg, eMessageStatus msgStatus)
        {
            if (msg.ConfirmStatus != eMessageStatus.MSG_REJECTED  && msg.ConfirmStatus != eMessageStatus.MSG_DELAYED )
            {
                    if (msgStatus == eMessageStatus.MSG_RETRY)
                    {
                        msg.SetRetry("Optimized page import into Galtarix Capture failed. Retry again with standard page import.");  
                    }
                    else if (msgStatus == eMessageStatus.MSG_REJECTED)
                    {
                        msg.SetRejected("Optimized page import into Galtarix Capture failed.");         
                    }
                    else if (msgStatus == eMessageStatus.MSG_ERROR)
                    {
                        //if it is ERROR then msgstatus is already set to "ERROR". Just update the confirmation status.
                    }
                    else
                    {
                        if (_config.TerminateMessages)
                        {
                            msg.SetConfirmed("Message imported into Galtarix Capture.");
                        }
                        else
                        {
                            msg.SetNextNode("Message imported into Galtarix Capture.");
                        }
                    }       
            }
        }

        /// <summary>
        /// Deletes the attachment file, only when it is flagged as a temp file, together with the
        /// eml, msg and original files. Each failure is logged and swallowed so the remaining
        /// deletions are still attempted.
        /// </summary>
        private void RemoveTempFile (Attachment2DocAssignment attInfo)
        {
            if (attInfo._bIsTempFile == true && File.Exists (attInfo._sAttFilePath) == true)
            {
                try 
                {
                    File.Delete(attInfo._sAttFilePath);
                }
                catch (Exception e) 
                {
                    _logger.LogError(GetType(), string.Format("Cannot delete temp file {0}.", attInfo._sAttFilePath), e);
                }
            }

            if (File.Exists(attInfo._sEmlFilePath) == true)
            {
                try
                {
                    File.Delete(attInfo._sEmlFilePath);
                }
                catch (Exception e)
                {
                    _logger.LogError(GetType(), string.Format("Cannot delete eml file {0}.", attInfo._sEmlFilePath), e);
                }
            }

            if (File.Exists(attInfo._sMsgFilePath) == true)
            {
                try
                {
                    File.Delete(attInfo._sMsgFilePath);
                }
                catch (Exception e)
                {
                    _logger.LogError(GetType(), string.Format("Cannot delete msg file {0}.", attInfo._sMsgFilePath), e);
                }
            }

            if (File.Exists(attInfo._sOrigFilePath) == true)
            {
                try
                {
                    File.Delete(attInfo._sOrigFilePath);
                }
                catch (Exception e)
                {
                    _logger.LogError(GetType(), string.Format("Cannot delete eml file {0}.", attInfo._sOrigFilePath), e);
                }
            }

        }

        /// <summary>
        /// Queues the paths in the shared MemoryMessageQueue.FilesToBeDeleted list instead of
        /// deleting them now. The attachment path is queued only when flagged as a temp file, while
        /// the eml, msg and original paths are always queued, whether or not a file exists there.
        /// </summary>
        private void AddtempFileToDeleteList(Attachment2DocAssignment attInfo)
        {
            if (attInfo._bIsTempFile == true)
            {
                MemoryMessageQueue.FilesToBeDeleted.Add(attInfo._sAttFilePath);
            }
            MemoryMessageQueue.FilesToBeDeleted.Add(attInfo._sEmlFilePath);
            MemoryMessageQueue.FilesToBeDeleted.Add(attInfo._sMsgFilePath);
            MemoryMessageQueue.FilesToBeDeleted.Add(attInfo._sOrigFilePath);
        }
    }
}
