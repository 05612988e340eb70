/*
 * Imports one message attachment into capture. Without page import optimization it adds the file
 * directly through the importer's AddImage; with it, the file is queued in
 * Attachment2DocAssignments instead. For an attachment with a conversion error, an exception page
 * can be imported first, followed by the original file. After import, copies of the original, eml
 * and msg files can be saved beside the capture file name, and their paths are recorded as storage
 * strings or in the assignments. A failed result becomes a global out-of-license error, a
 * maximum-file-length error or a generic image import error, in that order of precedence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    class ImportImageCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        private GaltarixCaptureImportWrapper _importer;
        private int _connectionId;
        private DestinationConfig _config;
        /// <summary>
        /// Folder storage string key under which the saved eml or msg path is written.
        /// </summary>
        public const string STORAGE_STRING_FILE_NAME_KEY = "OriginalFileName";
        public const string ORIGINAL_FILENAME_SUFFIX = "_original";
        public const string EML_FILENAME_SUFFIX = "_msg";
        private bool _moveToDocument;
        private Messages.Attachment _file;
        private Messages.Message _message;
        private Attachment2DocAssignments _att2Doc;
        /// <summary>
        /// When true, AddImage is never called here. Files are queued in _att2Doc, and the returned
        /// "capture" name is the local file path.
        /// </summary>
        private bool _usePageImportOptimization;
        /// <summary>
        /// Set by SaveEml, SaveMsg and SaveOriginal when a target path stays too long; Execute
        /// reads it to choose the max-file-length error.
        /// </summary>
        bool isLengthFileName;

        private static readonly Logger _logger = Logger.GetLoggerInstance(typeof(ImportImageCommand));

        public ImportImageCommand(GaltarixCaptureImportWrapper importer, int connectionId, DestinationConfig config,
            Messages.Message message, Messages.Attachment file, bool moveToDocument, Attachment2DocAssignments att2Doc, bool usePageImportOptimization)            
		{
            this._moveToDocument = moveToDocument;
			this._config = config;
            this._connectionId = connectionId;
			this._importer = importer;
            this._file = file;
            this._message = message;
            this._att2Doc = att2Doc;
            this._usePageImportOptimization = usePageImportOptimization;
        }

        #region IGaltarixCaptureCommand Members

        /// <summary>
        /// Returns true when the import and every enabled save succeeded. The first step that fails
        /// skips the rest, because each later step is guarded by ret.
        /// </summary>
        public bool Execute()
        {
            string kcFirstPageFileName = string.Empty;
            bool ret = true;
            // Reset on every call because the field lives as long as the command.
            isLengthFileName = false;
            if (!string.IsNullOrEmpty(_file.DocConversionError))
            {
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "File with document conversion error");
                //First we import the exception page ....
                string exceptionPageCaptureFile = string.Empty;
                if (_config.ImportExceptionPage)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Importing exception page");
                    // A failed exception page import stops the original file from being imported
                    // too.
                    ret = ImportExceptionPage(out exceptionPageCaptureFile);
                    if (!ret)
                    {
                        _logger.Error("Could not import exception page.");
                    }
                }
                //Then we import the original file ....
                if (ret)
                {
                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Importing the original file");
                    ret = ImportImage(out kcFirstPageFileName, _file, _moveToDocument);
                    // Only the file-name part is kept. If the import produced no name,
                    // CaptureFileName becomes empty.
                    _file.CaptureFileName = System.IO.Path.GetFileName(kcFirstPageFileName);
                }
                // Saved copies take their names from the exception page's capture file when one
                // was imported, otherwise from the original's. With optimization on,
                // exceptionPageCaptureFile stays empty, so the original's local path is used.
                string fileNamePrefix = string.IsNullOrEmpty(exceptionPageCaptureFile) ? kcFirstPageFileName : exceptionPageCaptureFile;
                if (ret && _config.SaveOriginals2Disk && _config.DocumentImportOptionOriginal)
                {
                    ret = SaveOriginal(fileNamePrefix);
                    // The converted source is deleted only when nothing was queued for it and
                    // debug logging is off. With optimization, _att2Doc still holds that path.
                    if (!_usePageImportOptimization && !_logger.IsDebugEnabled)
                    {
                        RemoveTempFile(_file.FilePath);
                    }
                }                
                if (ret && _config.SaveOriginals2Disk && _config.DocumentImportOptionEml)
                {
                    ret = CheckSaveEml(fileNamePrefix);
                }
                if (ret && _config.SaveOriginals2Disk && _config.DocumentImportOptionMSG)
                {
                    ret = CheckSaveMsg(fileNamePrefix);
                }
                // firstPageInMessage is set only after the saves. CheckSaveEml and CheckSaveMsg
                // act only while it is empty, so the eml and msg copies are saved for the first
                // attachment imported for this message and skipped for later ones.
                _message.firstPageInMessage = kcFirstPageFileName ;
            }
            else
            {
                ret = ImportImage(out kcFirstPageFileName, _file, _moveToDocument);
                _file.CaptureFileName = System.IO.Path.GetFileName(kcFirstPageFileName);
                if (ret && _config.SaveOriginals2Disk && _config.DocumentImportOptionOriginal)
                {
                    ret = SaveOriginal(kcFirstPageFileName);
                }
                if (ret && _config.SaveOriginals2Disk && _config.DocumentImportOptionEml)
                {
                    ret = CheckSaveEml(kcFirstPageFileName);
                }
                if (ret && _config.SaveOriginals2Disk && _config.DocumentImportOptionMSG)
                {
                    ret = CheckSaveMsg(kcFirstPageFileName);
                }

                _message.firstPageInMessage = kcFirstPageFileName;
            }
            if (!ret)
            {
                // Running out of licenses outranks the file-length case; any other failure falls
                // to the generic import error.
                if (ImporterRegistry.Instance().IsOutOfLicenses)
                {
                    OnGlobalError(EventLogID.TCM_AEF_KC_PLUGIN_OUT_OF_KFS_LICENSES);
                }
                else if (isLengthFileName)
                {
                    OnMessageError(_message, EventLogID.TCM_AEF_KC_MAX_FILE_LENGTH_REACHED);
                }
                else
                {
                    OnMessageError(_message, EventLogID.TCM_AEF_KC_PLUGIN_ERR_DOC_BUILDER_IMPORT_IMAGE);
                }
            }
            return ret;
        }

        /// <summary>
        /// An empty base name means the import returned no capture file, which is treated as a
        /// failure. Otherwise SaveEml runs once per message, and true is returned when it was
        /// skipped.
        /// </summary>
        private bool CheckSaveEml(string fileNameBase)
        {
            if (fileNameBase == "")
            {
                return false;
            }

            bool result = true;
            if (string.IsNullOrEmpty(_message.firstPageInMessage))
            { 
                result = SaveEml(_message, fileNameBase);
            }

            return result;
        }
        
        /// <summary>
        /// This function checks the length of input filename and 
        /// copied the file with new renamed file name of total length less than maximum file length supported if required
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        /// <remarks>Maximum file length sipported as per windows environment and .Net framework is 259
        /// So the length of the file name should not exceed 259 else the file wont be copied to desried location 
        /// </remarks>
        private bool IsLengthyFile(ref string fileName)
        {
            // Renaming only replaces fileName with a temp path from Helper.GetTempFile that keeps
            // the extension. The caller then copies to that new path instead of beside the capture
            // file. The method returns true only when even the temp path reaches 259 characters,
            // and the caller treats that as failure.
            if (fileName.Length >= 259)
            {
                var fileExtension = Path.GetExtension(fileName);
                fileName = Helper.GetTempFile("Renamed" + fileExtension, _message.QueueId);
                _logger.Info("File length is too long,renaming it to " + fileName);
                if (fileName.Length >= 259)
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not save " + fileExtension + " file .File name is too long");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the message has no original eml attachment. Example: base
        /// "C:\cap\00000001.tif" with Extension "eml" gives "C:\cap\00000001_msg.eml".
        /// </summary>
        private bool SaveEml(Messages.Message message, string fileNameBase)
        {
            bool isok = true;
            Messages.Attachment attEml = GetEml(message.BodyAttachments);
            if (attEml != null)
			{
                string path = Path.GetDirectoryName(fileNameBase);
                string fileName = Path.GetFileNameWithoutExtension(fileNameBase);
                string emlFileName = string.Format("{0}{1}.{2}", fileName, EML_FILENAME_SUFFIX, attEml.Extension);
                emlFileName = Path.Combine(path, emlFileName);
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Saving eml to folder {0}", emlFileName);
                // The flag is overwritten by each save, so it reflects the save that failed, if
                // any.
                isLengthFileName = IsLengthyFile(ref emlFileName);
                if (isLengthFileName)
                {
                    return false;
                }
                // A copy failure leaves isLengthFileName false, so Execute reports the generic
                // import error.
                if (!attEml.CopyFile(emlFileName))
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not save eml file");
                    return false;
                }
                // Without optimization, the path is only recorded when folders are created. With
                // optimization, it is registered with the assignments for the current attachment
                // instead.
                if (!_usePageImportOptimization)
                {
                    if (_config.DoCreateFolder())
                    {
                        _importer.WriteFolderStorageString(STORAGE_STRING_FILE_NAME_KEY, emlFileName);
                    }
                }
                else
                {
                    _att2Doc.AddEml(_message, _file, emlFileName);
                }
            }
            return isok;
        }

        /// <summary>
        /// Returns the first attachment flagged IsOriginalEml, or null when there is none.
        /// </summary>
        private Messages.Attachment GetEml(List<Messages.Attachment> fileList)
        {
            return fileList.Find(
                delegate(Messages.Attachment f)
                {
                    return f.IsOriginalEml;
                });
        }

        /// <summary>
        /// Same rules as CheckSaveEml: an empty base name fails, and the save runs only while the
        /// message has no first page recorded.
        /// </summary>
        private bool CheckSaveMsg(string fileNameBase)
        {
            if (fileNameBase == "")
            {
                return false;
            }

            bool result = true;
            if (string.IsNullOrEmpty(_message.firstPageInMessage))
            {
                result = SaveMsg(_message, fileNameBase);
            }

            return result;
        }

        /// <summary>
        /// Mirrors SaveEml for the attachment flagged IsOriginalMsg. The copy uses the same "_msg"
        /// suffix, so "C:\cap\00000001.tif" with Extension "msg" gives "C:\cap\00000001_msg.msg".
        /// </summary>
        private bool SaveMsg(Messages.Message message, string fileNameBase)
        {
            bool isok = true;
            Messages.Attachment attMsg = GetMsg(message.BodyAttachments);
            if (attMsg != null)
            {
                string path = Path.GetDirectoryName(fileNameBase);
                string fileName = Path.GetFileNameWithoutExtension(fileNameBase);
                string emlFileName = string.Format("{0}{1}.{2}", fileName, EML_FILENAME_SUFFIX, attMsg.Extension);
                emlFileName = Path.Combine(path, emlFileName);
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Saving msg to folder {0}", emlFileName);
                isLengthFileName = IsLengthyFile(ref emlFileName);
                if (isLengthFileName)
                {
                    return false;
                }
                if (!attMsg.CopyFile(emlFileName))
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not save msg file");
                    return false;
                }
                if (!_usePageImportOptimization)
                {
                    if (_config.DoCreateFolder())
                    {
                        _importer.WriteFolderStorageString(STORAGE_STRING_FILE_NAME_KEY, emlFileName);
                    }
                }
                else
                {
                    _att2Doc.AddMsg(_message, _file, emlFileName);
                }
            }
            return isok;
        }

        /// <summary>
        /// Returns the first attachment flagged IsOriginalMsg, or null when there is none.
        /// </summary>
        private Messages.Attachment GetMsg(List<Messages.Attachment> fileList)
        {
            return fileList.Find(
                delegate(Messages.Attachment f)
                {
                    return f.IsOriginalMsg;
                });
        }

        /// <summary>
        /// An attachment with no hierarchical position that is not an XML rendering has no original
        /// to pair with, so true is returned without saving.
        /// </summary>
        private bool SaveOriginal(string fileNameBase)
        {
            if (fileNameBase == "")
            {
                return false;
            }
            if (_file.HierarchicalPosition == null && !_file.IsXmlRendering)
            {
                return true;
            }
            bool isok = true;
            Messages.Attachment attOriginal = GetOriginal(_message.BodyAttachments, _file);
            if (attOriginal != null)
            {
                string path = Path.GetDirectoryName(fileNameBase);
                string fileName = Path.GetFileNameWithoutExtension(fileNameBase);
                // Example: base "C:\cap\00000001.tif" and original Extension "pdf" give
                // "C:\cap\00000001_original.pdf", and the document storage key becomes
                // "ED_CSS_OriginalFileName00000001".
                string origFileName = string.Format("{0}{1}.{2}", fileName, ORIGINAL_FILENAME_SUFFIX, attOriginal.Extension);
                origFileName = Path.Combine(path, origFileName);
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Saving original to folder {0}", origFileName);
                isLengthFileName = IsLengthyFile(ref origFileName);
                if (isLengthFileName)
                {
                    return false;
                }
                if (!attOriginal.CopyFile(origFileName))
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not save original file");
                    return false;
                }
                // The storage key includes the capture file name, so several originals in one
                // document get distinct keys.
                if (!_usePageImportOptimization)
                {
                    if (_config.DoCreateDocument())
                    {
                        _importer.WriteDocumentStorageString(_importer.GetDocument(), "ED_CSS_OriginalFileName" + fileName, origFileName);
                    }
                }
                else
                {
                    _att2Doc.AddOriginal(_message, _file, origFileName);
                }
            }
            return isok;
        }

        /// <summary>
        /// For a normal attachment, the original is the body attachment at the same hierarchical
        /// position that is flagged original or carries a conversion error itself. For an XML
        /// rendering, it is the first attachment with a root XML.
        /// </summary>
        private Messages.Attachment GetOriginal(List<Messages.Attachment> fileList, Messages.Attachment file)
        {
            if (!file.IsXmlRendering)
            {
                return fileList.Find(
                    delegate(Messages.Attachment f)
                {
                    return (f.HierarchicalPosition == file.HierarchicalPosition) &&
                        (f.IsOriginal || !String.IsNullOrEmpty(f.DocConversionError));
                });
            }
            else
            {
                return fileList.Find(delegate(Messages.Attachment att)
                        {
                            return att.rootXml != null;
                        });
            }
        }

        /// <summary>
        /// Both candidate pages are looked up in the executable's directory. The first path is used
        /// when that file exists, otherwise the second. If neither exists, a message error is
        /// raised here and false is returned.
        /// </summary>
        private bool ImportExceptionPage(out string captureFile)
        {
            string exceptionPage = Path.Combine(AEFImportConnector.GetExecPath(), "Exception_custom.tif");
            string customExceptionPage = Path.Combine(AEFImportConnector.GetExecPath(), "Exception.tif");
            captureFile = string.Empty;
            // use the custom exception page if it exists
            string path = exceptionPage;
            if (!File.Exists(exceptionPage))
                path = customExceptionPage;
            if (!File.Exists(path))
            {
                _logger.Error(string.Format("Exception page not found. {0}", path));
                OnMessageError(_message, EventLogID.TCM_AEF_KC_PLUGIN_ERR_DOC_BUILDER_IMPORT_IMAGE);
                return false;
            }

            if (!_usePageImportOptimization)
            {
                // AddImage returns the capture file name, and an empty result counts as failure.
                captureFile = _importer.AddImage(path, _moveToDocument, null);
                if (string.IsNullOrEmpty(captureFile))
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "Could not import exception page.");
                    return false;
                }
            }
            else
            {
                // With page import optimization the page is only queued, so no capture file name
                // is returned.
                _att2Doc.AddAttachment(_message, _file, path, false, false, _importer.GetFolder(), _importer.GetDocument(), _moveToDocument, false);
            }
            return true;
        }

        /// <summary>
        /// Returns false only without optimization, and only when no capture file name came back.
        /// Temp files are cleaned up before returning.
        /// </summary>
        private bool ImportImage(out string kcFirstPageFileName, Messages.Attachment file, bool move2Document)
        {
            string fileName = file.LongOrBinaryFileName;
            kcFirstPageFileName = string.Empty;
            // Builds a per-attachment temp folder name from the service name, instance number,
            // connection id, message index and hierarchical position, for example
            // "<service>_I_1_C_2_M_3_A_<position>". Different attachments therefore get different
            // folders.
            String targetHierarchicalPos = String.Concat(Config.Brand.BrandProviderRegistry.Instance().GetServiceName(), "_I_",
                AEFImportConnector.InstanceNumber, "_C_", this._connectionId.ToString(), "_M_", this._message.MsgIndex, "_A_",
                file.HierarchicalPosition);

            String dirPath = Path.Combine(Path.GetTempPath(), targetHierarchicalPos);
            string GUIDCaptureFile = Path.Combine(dirPath, Guid.NewGuid().ToString() + "." + this._file.Extension);
            // The GUID path is stored on the attachment even if the file is never copied there.
            file.GuidFilePath = GUIDCaptureFile;

            fileName = file.FilePath;
            float lengthOfFilesupported = 0;
            string fileExtension = Path.GetExtension(fileName).ToLower();
            // The length limit is looked up by lowercase extension, falling back to the "default"
            // entry. If neither key is present the limit stays 0, and the rename branch is taken
            // for every file.
            Helper.MaxFileLengthList.TryGetValue(fileExtension,out lengthOfFilesupported);
            if (lengthOfFilesupported == 0)
                Helper.MaxFileLengthList.TryGetValue("default",out lengthOfFilesupported);

            // Example: with a limit of 200, a 230-character path is moved to a temp "Renamed" file
            // with the same extension when that path is shorter. file.FilePath is updated so later
            // steps and callers see the new location.
            if (fileName.Length >= lengthOfFilesupported)
            {
                var tmpext = Path.GetExtension(fileName);
                var newFileName = Helper.GetTempFile("Renamed" + tmpext, _message.QueueId);
                _logger.Info(string.Format("Max file length supported for file type {0} is:{1}", fileExtension, lengthOfFilesupported));
                if (newFileName.Length >= lengthOfFilesupported)
                {
                    // The file is left in place, and the import is still tried with the long path.
                    _logger.Error("File path is too long,even after renaming file.Reduce the size of temp folder path to avoid this error");
                }
                else
                {
                    _logger.Info("File length is too long,renaming it to " + "Renamed" + tmpext);
                    File.Move(fileName, newFileName);
                    file.FilePath = fileName = newFileName;
                }
            }

            // Tells the assignments whether the path being queued is already the generated GUID
            // copy.
            var captureFileIsGuid = fileName.Equals(GUIDCaptureFile);

            if (file.pageInfo != null && file.pageInfo.IsVRSQCLater)
            {
                if (!_usePageImportOptimization)
                {
                    // Quoting the path and appending "QC" builds the operations string that
                    // AddImage receives together with the page info.
                    kcFirstPageFileName = _importer.AddImage("\"" + fileName + "\"QC", move2Document, file.pageInfo);
                }// append the 'QC' request operation if needed to the VRS operations string.
                else
                {
                    _att2Doc.AddAttachment(_message, file, fileName, true, captureFileIsGuid, _importer.GetFolder(), _importer.GetDocument(), move2Document, true);
                    kcFirstPageFileName = fileName;
                }
            }
            else
            {
                if (!_usePageImportOptimization)
                {
                    kcFirstPageFileName = _importer.AddImage(fileName, move2Document, null);
                }
                else
                {
                    _att2Doc.AddAttachment(_message, file, fileName, true, captureFileIsGuid, _importer.GetFolder(), _importer.GetDocument(), move2Document, false);
                    kcFirstPageFileName = fileName;
                }
            }
            // One retry with a short generated name: the file is copied into the per-attachment
            // temp folder under a GUID name and added again. The inequality check keeps a GUID
            // path from being retried onto itself. A copy error is only logged, which leaves the
            // result empty.
            if (!_usePageImportOptimization && string.IsNullOrEmpty(kcFirstPageFileName) && fileName != GUIDCaptureFile)
            {
                _logger.Info("Failed importing file into capture ...");
                _logger.Info("Using new generated file name ... " + GUIDCaptureFile);
                try
                {
                    LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Moving {0} to {1} ...", fileName, GUIDCaptureFile);
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    File.Copy(fileName, GUIDCaptureFile, true);
                    _logger.Info("Retrying to import file with different file name ...");
                    kcFirstPageFileName = _importer.AddImage(GUIDCaptureFile, move2Document, null);
                }
                catch (Exception ex)
                {
                    _logger.Error(String.Format("Cannot move file {0} to {1}", fileName, GUIDCaptureFile), ex);
                }
            }

            // The VRS error is stored on the document and logged whether or not the import
            // succeeded.
            if (!string.IsNullOrEmpty(file.VRSErrorContext))
            {
                _importer.WriteDocumentStorageString("ED_CSS_VRS-Error", file.VRSErrorContext);
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), String.Format(
                                                                            "VRS failed with error :{0}", file.VRSErrorContext), EventLogID.TCM_AEF_KC_PLUGIN_VRS_ERROR);
            }
            // With debug logging on, the GUID copy, the source file and the temp folder are all
            // left on disk.
            if (!_usePageImportOptimization)
            {
                if (!_logger.IsDebugEnabled)
                {
                    RemoveTempFile(GUIDCaptureFile);
                    // This also deletes the source file after it has been imported, unless it is
                    // still needed as the original of a conversion error.
                    if (string.IsNullOrEmpty(file.DocConversionError) || !_config.SaveOriginals2Disk || !_config.DocumentImportOptionOriginal)
                        RemoveTempFile(fileName);
                    try
                    {
                        if (Directory.Exists(dirPath))
						{
                            // Directory.Delete without recursion throws when the folder still
                            // holds files; that error is logged, not rethrown.
                            Directory.Delete(dirPath);
						}
                    }
                    catch (Exception ex)
                    {
                        //Log error
                        _logger.Error(String.Format("FAILED to delete the temp Directory: {0}.", dirPath), ex);
                    }
                }

                // With optimization, kcFirstPageFileName already holds the local path, and true is
                // returned.
                if (string.IsNullOrEmpty(kcFirstPageFileName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing for a missing file, and logs a delete error instead of throwing, so cleanup
        /// never changes the import result.
        /// </summary>
        private void RemoveTempFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("Cannot delete temp file {0}.", fileName), ex);
                }
            }
        }

        #endregion
    }
}
