/*
 * Walks the mapped XML tree of a message and replays it into a Capture batch. Execute picks which
 * top-level containers to import, and ImportFields sends each container, by its element name, to a
 * handler. The Folder and Document handlers call back into ImportFields for their children, so
 * nesting in the XML becomes nesting of folders, documents, pages and tables in the batch. Page
 * elements are tied to message attachments by comparing file paths, and the actual imports are
 * handed to separate command objects. Handlers return 0 or an eConnectorError code, and the first
 * nonzero code stops the walk.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;

using Galtarix.Common.DORVOLINLog;

using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    /// <summary>
    /// Imports XML fields to Galtarix Capture batch
    /// </summary>
    partial class ImportAutoXmlFields : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        #region Local types

        /// <summary>
        /// Shape shared by every container handler: it gets the child elements of one container,
        /// the importer, and a flag that is true when the container sits directly under a Document
        /// element, and returns 0 or an eConnectorError code.
        /// </summary>
        private delegate int AddField2KC(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bDocFields);

        #endregion

        Message _msg;
        DestinationConfig _config;
        GaltarixCaptureImportWrapper _importer;
        int _connectionId;
        private IDocumentScript2 _docScript;
        /// <summary>
        /// Doc-level processing is attempted only when both this and _isDocLevelProcessingPossible
        /// are true; see CheckUsageOfDocumentLevelProcessingAndAutomaticSeparation.
        /// </summary>
        private bool _isDocLevelProcessingReq;
        private bool _isDocLevelProcessingPossible;
        /// <summary>
        /// Passed unchanged to the image, folder and document creation commands.
        /// </summary>
        private Attachment2DocAssignments _att2Doc;
        /// <summary>
        /// Passed only to ImportImageCommand.
        /// </summary>
        private bool _usePageImportOptimization;

        /// <summary>
        /// Maps a container element name to its handler. ImportFields looks up each container by
        /// its exact name, so a name missing from this table raises KeyNotFoundException, which
        /// ImportFields turns into a per-container error code.
        /// </summary>
        private Dictionary<string, AddField2KC> _fieldHandlerDic;

	    private Logger _logger = Logger.GetLoggerInstance( typeof(ImportAutoXmlFields) );

        public ImportAutoXmlFields(GaltarixCaptureImportWrapper importer, int connectionId, DestinationConfig config, Message msg, 
            IDocumentScript2 docScript, bool isDocLevelProcessingReq, bool isDocLevelProcessingPossible, Attachment2DocAssignments att2Doc, bool usePageImportOptimization)
        {
            _msg = msg;
            _config = config;
            _importer = importer;
            _connectionId = connectionId;
            _docScript = docScript;

            _isDocLevelProcessingReq = isDocLevelProcessingReq;
            _isDocLevelProcessingPossible = isDocLevelProcessingPossible;
            _att2Doc = att2Doc;
            _usePageImportOptimization = usePageImportOptimization;

            _fieldHandlerDic = new Dictionary<string, AddField2KC>();
            // Keys are compared case-sensitively against XmlNode.Name, so they must spell the
            // mapped schema's element names exactly.
            _fieldHandlerDic.Add("BatchFields", new AddField2KC(this.BatchFieldHandler));
            _fieldHandlerDic.Add("Pages", new AddField2KC(this.PageHandler));
            _fieldHandlerDic.Add("Documents", new AddField2KC(this.DocumentHandler));
            _fieldHandlerDic.Add("Folders", new AddField2KC(this.FolderHandler));
            _fieldHandlerDic.Add("IndexFields", new AddField2KC(this.IndexFieldHandler));
            _fieldHandlerDic.Add("Tables", new AddField2KC(this.TableHandler));
            _fieldHandlerDic.Add("ExpectedBatchTotals", new AddField2KC(this.ExpectedBatchTotalHandler));

        }

        /// <summary>
        /// Returns false on any import error. Without doc-level processing, every child of the
        /// schema root is imported in document order. With it, only the BatchFields containers and
        /// then the Pages containers are imported, and a BatchFields failure stops before any page
        /// is touched.
        /// </summary>
        public bool Execute()
        {
            int error = 0;

            if (_msg.OutputMappedXml != null)
            {
                if(!CheckUsageOfDocumentLevelProcessingAndAutomaticSeparation())
                {
                    XmlNodeList fieldsList = _msg.OutputMappedXml.SelectNodes(
                      string.Format("{0}/*", Batch2Schema.GENERIC_SCHEMA_ROOT_ELEMENT)); // Getting all nodes which contain Xml mapped fields

                    error = ImportFields(_msg, fieldsList, _importer);
                    // GetLastError() is nonzero when a nested command already failed and stored
                    // its code via SetLastError; that failure is then already recorded, so
                    // OnMessageError is not called a second time.
                    if (error != 0 && GetLastError() == 0)
                    {
                       OnMessageError(_msg, error);
                    }
                }
                else
                {
                    // Batch Fields
                    XmlNodeList multipleFieldsList = _msg.OutputMappedXml.SelectNodes(
                     string.Format("{0}/{1}", Batch2Schema.GENERIC_SCHEMA_ROOT_ELEMENT, "BatchFields"));
                    error = ImportFields(_msg, multipleFieldsList, _importer);
                    if (error != 0)
                    {
                        if (GetLastError() == 0)
                        {
                            OnMessageError(_msg, error);
                        }
                        return false;
                    }

                    // Page Fields

                    multipleFieldsList = _msg.OutputMappedXml.SelectNodes(
                     string.Format("{0}/{1}", Batch2Schema.GENERIC_SCHEMA_ROOT_ELEMENT, "Pages"));
                    error = ImportFields(_msg, multipleFieldsList, _importer);
                    if (error != 0 && GetLastError() == 0)
                    {
                        OnMessageError(_msg, error);
                    }
                }

              
            }
            else
            {
                // Missing mapped XML counts as a failure, but only this log entry records it;
                // OnMessageError is not called on this path.
                _logger.Error(string.Format("There are no input Xml fields to be mapped from"));
                error = (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
            }

            if (error != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when doc-level processing is both possible and requested and the
        /// mapped XML has no Document element at any depth. It also changes the importer: with
        /// automatic separation on, LoosePages mode sets separation to the message's own flag, and
        /// XmlAutoImport mode with any Document element switches it off. Doc-level processing is
        /// switched off whenever Document elements exist.
        /// </summary>
        private bool CheckUsageOfDocumentLevelProcessingAndAutomaticSeparation()
        {
            XmlNodeList docList = null;
            bool automaticSeparationUsage = _importer.IsAutomaticSeparationAndFormIDEnabled();
            bool docLevelProcessingUsage = _isDocLevelProcessingPossible && _isDocLevelProcessingReq;

            if (docLevelProcessingUsage || automaticSeparationUsage)
            {
                // //Document matches Document elements at any depth, so a document nested inside a
                // folder also counts.
                docList = _msg.OutputMappedXml.SelectNodes("//Document");
            }

            if(automaticSeparationUsage)
            {
                if (_config.XmlMappingMode == eXmlMappingMode.LoosePages)
                {
                    if (!_msg.BatchEnableAutomaticSeparationAndFormID)
                    {
                        _logger.Warn("Automatic separation is not enabled through EnableAutomaticSeparationAndFormID attribute in the ImportSession data. Turning off Automatic separation in the scan.exe.");
                    }

                    // Passing the message flag means a message without
                    // EnableAutomaticSeparationAndFormID turns separation off, even though the
                    // importer reported it enabled.
                    _importer.EnableAutomaticSeparationAndFormID(_msg.BatchEnableAutomaticSeparationAndFormID);
                }
                else if (_config.XmlMappingMode == eXmlMappingMode.XmlAutoImport && (docList != null && docList.Count > 0))
                {
                    _logger.Warn("Automatic separation is only supported with loose pages setting. Turning off Automatic separation in the scan.exe.");
                    _importer.EnableAutomaticSeparationAndFormID(false);
                }
            }

            if (docLevelProcessingUsage)
            {
                bool passed = true;
                // As the warning below states, doc-level processing works only with loose pages.
                // Any Document element therefore switches it off, and Execute falls back to
                // importing every container.
                if (docList != null && docList.Count > 0)
                    passed = false;

                if (!passed && docLevelProcessingUsage)
                {
                    _logger.Warn("Document level processing is only supported with document class loose pages setting. Cannot process documents as independent batches. Turning off Process Documents as Independent batches.");
                    _importer.SetDocumentLevelProcessing(false);
                    return false;
                }

            }

            return docLevelProcessingUsage;
        }
        
        /// <summary>
        /// Handles each container in order, passing its child elements to the handler chosen by the
        /// container's element name. An empty list returns 0, and a null list is an error. The
        /// first nonzero handler result is returned at once. Any exception, including one from a
        /// nested handler or an unknown container name, is logged and becomes
        /// HOTFOLDER_FAILED_UPDATE_XML_FIELDS_FROM_ONE_FIELD_CONTAINER.
        /// </summary>
        private int ImportFields(Message msg, XmlNodeList fieldsList, GaltarixCaptureImportWrapper importer)
        {
            int error = 0;

            if (fieldsList != null)
            {
                foreach (XmlNode fieldContainer in fieldsList)
                {
                    try
                    {
                        XmlNodeList fieldNodes = fieldContainer.SelectNodes("*"); // Pick up all child nodes of added namespace element

                        bool bIsDocFields = false;
                        // True, for example, for an IndexFields or Pages element inside a
                        // Document; false for the same element under the root or under a Folder.
                        if (fieldContainer.SelectSingleNode("parent::Document") != null)
                            bIsDocFields = true;

                        error = _fieldHandlerDic[fieldContainer.Name].Invoke(fieldNodes, importer, bIsDocFields);
                        if (error != 0)
                        {
                            return error;
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.Error(string.Format("Error adding Xml fields from container '{0}'",
                                                 fieldContainer.Name), e);
                        return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS_FROM_ONE_FIELD_CONTAINER;
                    }
                }
            }
            else
            {
                _logger.Error(string.Format("There are no input Xml fields to be mapped from"));
                return (int)eConnectorError.HOTFOLDER_FAILED_UPDATE_XML_FIELDS;
            }

            return error;
        }

        /// <summary>
        /// Finds the message attachments that belong to one imported page path. Attachments with an
        /// OriginalFileWithPath compete by the length of the path suffix they share with the import
        /// path, and up to three of them are kept: the best match, a same-score alternate and a
        /// backup. Each of these must also pass IsLastSubFolderMatched. Attachments without a path
        /// match by OriginalFileName or ExtractFrom. The result lists the name and ExtractFrom
        /// matches first, then the path winners, then held-back EML/MSG originals.
        /// </summary>
        private List<Attachment> GetMatchedAttachment(string sImportFilePath)
        {
            Attachment matchedAttachment = null;
            Attachment backupMatchedAttachment = null;
            Attachment noMatchDocConverted = null;
            List<Attachment> returnMatchedAttachment = new List<Attachment>(); 
            List<Attachment> docToMsg = new List<Attachment>();
            // Longest shared suffix seen so far among attachments whose file name equals the
            // import file name.
            int backupCompareVal = 0;
            foreach (Galtarix.PRINOLOR.ImportConnector.Messages.Attachment ath in _msg.BodyAttachments)
            {
                int matchCompareVal = 0;
                if (ath.OriginalFileWithPath != null)
                {
                    int athInd = ath.OriginalFileWithPath.Length - 1;
                    int fileInd = sImportFilePath.Length - 1;
                    // Counts characters shared from the end of both strings and stops at the first
                    // difference; '\' and '/' count as equal, and other characters are compared
                    // case-sensitively. Example: original "C:\in\b1\x.tif" against import
                    // "b1/x.tif" matches all 8 characters of the import path, so the score is 8.
                    while (athInd >= -1)
                    {
                        if (athInd < 0 || fileInd < 0)
                            break;
                        if (ath.OriginalFileWithPath[athInd] == sImportFilePath[fileInd])
                            matchCompareVal += 1;
                        else
                            if ((ath.OriginalFileWithPath[athInd] == '\\' && sImportFilePath[fileInd] == '/') ||
                                (ath.OriginalFileWithPath[athInd] == '/' && sImportFilePath[fileInd] == '\\'))
                                matchCompareVal += 1;
                            else
                                break;
                        fileInd--;
                        athInd--;
                    }

                    // A strictly longer suffix with the same file name (ignoring case) becomes the
                    // new best match and discards the earlier alternate and backup, which scored
                    // lower.
                    if (backupCompareVal < matchCompareVal)
                    {
                        if (Path.GetFileName(sImportFilePath).Equals(Path.GetFileName(ath.OriginalFileWithPath), StringComparison.OrdinalIgnoreCase))
                        {
                            matchedAttachment = ath;
                            noMatchDocConverted = null;
                            backupMatchedAttachment = null;
                            backupCompareVal = matchCompareVal;
                        }
                    }
                    else if (backupCompareVal == matchCompareVal && Path.GetFileName(sImportFilePath).Equals(Path.GetFileName(ath.OriginalFileWithPath), StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(ath.FileName))
                    {
                        // Reached on a tie with the best score, a matching file name and a
                        // non-empty FileName. The attachment becomes the alternate if its FileName
                        // equals the current alternate's, or if there is no alternate yet;
                        // otherwise it becomes the backup.
                        if (noMatchDocConverted == null || ath.FileName.Equals(noMatchDocConverted.FileName, StringComparison.OrdinalIgnoreCase))
                        {
                            bool match = false;
                            // An attachment with the same FileName as the best match is kept only
                            // when exactly one of the two is the original. An original and its
                            // converted copy therefore both survive, while a plain duplicate is
                            // skipped.
                            if (ath.FileName.Equals(matchedAttachment != null ? matchedAttachment.FileName : "", StringComparison.OrdinalIgnoreCase))
                            {
                                if (matchedAttachment.IsOriginal && !ath.IsOriginal)
                                    match = true;
                                if (!matchedAttachment.IsOriginal && ath.IsOriginal)
                                    match = true;
                            }
                            if (ath.FileName.Equals(matchedAttachment != null ? matchedAttachment.FileName : "", StringComparison.OrdinalIgnoreCase) && !match)
                            {
                                continue;
                            }
                            else
                            {
                                noMatchDocConverted = ath;
                                backupMatchedAttachment = null;
                            }
                        }
                        else
                        {
                            backupMatchedAttachment = ath;
                        }
                    }
                    // Attachments that carry a path never reach the name-based matching below.
                    continue;
                }
                // Attachments without a path match when their original file name equals the import
                // file name, ignoring case.
                if (Path.GetFileName(sImportFilePath).Equals(ath.OriginalFileName, StringComparison.OrdinalIgnoreCase)) // When comparing files names use ignore case
                {
                    returnMatchedAttachment.Add(ath);

                }
                else
                {
                    // Original EML or MSG attachments are held aside when the message has no
                    // firstPageInMessage. They are appended at the end only if some other
                    // attachment matched this page.
                    if ((ath.IsOriginalEml || ath.IsOriginalMsg) && string.IsNullOrEmpty(_msg.firstPageInMessage))
                    {
                        docToMsg.Add(ath);
                    }
                    else
                    {
                        if (ath.ExtractFrom != null)
                        {
                            // ExtractFrom is compared case-sensitively against both the full
                            // import path and its bare file name.
                            if (ath.ExtractFrom.Equals(sImportFilePath, System.StringComparison.Ordinal)
                                || ath.ExtractFrom.Equals(Path.GetFileName(sImportFilePath), System.StringComparison.Ordinal))
                            {
                                returnMatchedAttachment.Add(ath);
                            }
                        }
                    }
                }
            }

            // Each path candidate is kept only if its parent folder name agrees with the import
            // path's; a null candidate is rejected.
            if (IsLastSubFolderMatched(sImportFilePath, matchedAttachment))
                returnMatchedAttachment.Add(matchedAttachment);

            if (IsLastSubFolderMatched(sImportFilePath, noMatchDocConverted))
                returnMatchedAttachment.Add(noMatchDocConverted);

            if (IsLastSubFolderMatched((sImportFilePath), backupMatchedAttachment))
                returnMatchedAttachment.Add(backupMatchedAttachment);

            if (docToMsg != null && returnMatchedAttachment.Count > 0)
            {
                foreach (Attachment ath in docToMsg)
                {
                    returnMatchedAttachment.Add(ath);
                }
            }


            return returnMatchedAttachment;
        }

        /// <summary>
        /// check for AutoXmlBase folder(SUBFOLDERTESTCASE  ) scenario
        /// </summary>
        private bool IsLastSubFolderMatched(string xmlfilename, Attachment ath)
        {
            if (ath == null)
            {
                return false;
            }
            try
            {
                // Compares the last folder name of each path, which is the text between the path's
                // last two separators. An import path without a backslash or "//" passes outright.
                if (xmlfilename.Contains(@"\") || xmlfilename.Contains(@"//"))
                {
                    string loosefileName = "";
                    string OriginalFileWithPathName = "";

                    if (xmlfilename.Contains(@"\"))
                    {
                        // For "C:\in\b1\x.tif", cutting at the last backslash leaves "C:\in\b1",
                        // and the text after its last backslash, "b1", is the folder name.
                        string substringName = xmlfilename.Substring(0, xmlfilename.LastIndexOf('\\'));
                        loosefileName = substringName.Substring(substringName.LastIndexOf('\\') + 1,
                                                                           (substringName.Length -
                                                                            substringName.LastIndexOf('\\')) - 1);
                    }
                    if (xmlfilename.Contains(@"//"))
                    {
                        string substringName = xmlfilename.Substring(0, xmlfilename.LastIndexOf('/'));
                        loosefileName = substringName.Substring(substringName.LastIndexOf('/') + 1,
                                                                           (substringName.Length -
                                                                            substringName.LastIndexOf('/')) - 1);
                    }
                    // An attachment without an original path falls through to the final return
                    // false. When the original's folder name comes out empty, the check passes
                    // whatever the import folder is.
                    if (ath.OriginalFileWithPath != null && ath.OriginalFileWithPath.Length > 0)
                    {
                        if (ath.OriginalFileWithPath.Contains(@"//"))
                        {
                            string substringOriginalFileWithPath = ath.OriginalFileWithPath.Substring(0, ath.OriginalFileWithPath.LastIndexOf('/'));
                            OriginalFileWithPathName = substringOriginalFileWithPath.Substring(substringOriginalFileWithPath.LastIndexOf('/') + 1,
                                                                                                (substringOriginalFileWithPath.Length -
                                                                                                 substringOriginalFileWithPath.LastIndexOf('/')) - 1);
                        }
                        if (ath.OriginalFileWithPath.Contains(@"\"))
                        {
                            string substringOriginalFileWithPath = ath.OriginalFileWithPath.Substring(0, ath.OriginalFileWithPath.LastIndexOf('\\'));
                            OriginalFileWithPathName = substringOriginalFileWithPath.Substring(substringOriginalFileWithPath.LastIndexOf('\\') + 1,
                                                                                               (substringOriginalFileWithPath.Length -
                                                                                                substringOriginalFileWithPath.LastIndexOf('\\')) - 1);
                        }

                        // The comparison passes when the loose name equals the original's
                        // folder name, ignoring case, or when the original has no folder name.
                        if (OriginalFileWithPathName.Length == 0 || string.Compare(loosefileName, OriginalFileWithPathName, true) == 0)
                            return true;
                        else
                            return false;
                    }
                }
                else
                    return true;
            }
            catch (Exception)
            {
                // An exception while cutting the strings does not reject the candidate.
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each Page element, imports the image of every matched attachment that is not deleted
        /// and is marked DoImport. When CheckImportRootXml asks for it, every non-deleted
        /// XmlRendering attachment of the message is imported as well. bMove2Document is passed on
        /// to ImportImageCommand unchanged. A page with no matched attachment at all stops the loop
        /// with HOTFOLDER_ATTACHMENT_CANT_BE_FOUND; a page whose matches are all skipped is not an
        /// error.
        /// </summary>
        private int PageHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bMove2Document)
        {
            int error = 0;
            foreach (XmlNode pageNode in FieldNodesList)
            {
                string sImportFilePath = GetNameValueAttributes(pageNode, "ImportFileName");
                string sBaseFileType = GetNameValueAttributes(pageNode, "sFileType");

                string sImportFileName = Path.GetFileName(sImportFilePath);

                List<Attachment> matchedAttachmentList = GetMatchedAttachment(sImportFilePath);

                foreach (Attachment matchedAttachment in matchedAttachmentList)
                {
                    if (matchedAttachment.pageInfo != null && matchedAttachment.pageInfo.IsDeleted)
                    {
                        continue;
                    }

                    if (!matchedAttachment.DoImport)
                    {
                        continue;
                    }

                    bool importRootXml = false;
                    // CheckImportRootXml returns the value kept in bSkipOriginal and sets
                    // importRootXml through ref, and SkipOriginal returns bNoImport. The image is
                    // imported only when bSkipOriginal is true and bNoImport is false.
                    bool bSkipOriginal = BatchCommandFactory.CheckImportRootXml(_config, matchedAttachment, ref importRootXml);
                    bool bNoImport = BatchCommandFactory.SkipOriginal(_config, matchedAttachment);

                    // With RejectOnDocConvError set, a matched attachment carrying a conversion
                    // error rejects the message, checked before deciding whether that attachment
                    // would be imported.
                    if (matchedAttachment.DocConversionError != "" && _config.RejectOnDocConvError)
                          return (int)eConnectorError.REJECT_CONVERTED_ATTACHMENT;

                    if (!bNoImport && bSkipOriginal)
                    {
                        IGaltarixCaptureCommand command = new ImportImageCommand(_importer, _connectionId, _config, _msg,
                          matchedAttachment, bMove2Document, _att2Doc, _usePageImportOptimization);
                        if (!command.Execute())
                        {
                            // Recording the sub-command's code makes GetLastError nonzero, so
                            // Execute skips its own OnMessageError call.
                            SetLastError(command.GetLastError());
                            return command.GetLastError();
                        }
                    }

                    if (importRootXml)
                    {
                        // The XmlRendering attachments are searched again for each matched
                        // attachment that sets importRootXml.
                        List<Attachment> xmlAttachments = _msg.BodyAttachments.FindAll((Attachment att) => { return att.IsXmlRendering; }); // Checking for XmlRendering attachment

                        foreach (Attachment xmlAttachment in xmlAttachments)
                        {
                            if (xmlAttachment.pageInfo != null && xmlAttachment.pageInfo.IsDeleted)
                                continue;

                            IGaltarixCaptureCommand command = new ImportImageCommand(_importer, _connectionId, _config, _msg,
                                   xmlAttachment, bMove2Document, _att2Doc, _usePageImportOptimization);
                            if (!command.Execute())
                            {
                                SetLastError(command.GetLastError());
                                return command.GetLastError();
                            }
                        }

                    }
                }

                if (matchedAttachmentList.Count == 0)
                {
                    _logger.Error(string.Format("Attachment with imported file name '{0}' can't be found in the message", sImportFileName));
                    error = (int)eConnectorError.HOTFOLDER_ATTACHMENT_CANT_BE_FOUND;
                    break;
                }
            }

            return error;
        }

        /// <summary>
        /// Creates one batch folder per Folder element and then imports that element's children
        /// through ImportFields, so nested containers land inside it. The class comes from the
        /// FolderClassName attribute; otherwise it is the configured FolderClass when
        /// DoCreateFolder() is true, and otherwise it stays empty. After all folders in the list
        /// are handled, ImportFolderFieldsCommand runs once, even when the list is empty.
        /// </summary>
        private int FolderHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bIsDocument)
        {           
            foreach (XmlNode folderNode in FieldNodesList)
            {
                string sFolderClassName = GetNameValueAttributes(folderNode, "FolderClassName");
                if (string.IsNullOrEmpty(sFolderClassName))
                {
                    if (_config.DoCreateFolder())
                    {
                        sFolderClassName = _config.FolderClass;
                    }
                }

                XmlNodeList fieldsList = folderNode.SelectNodes("*"); // Getting all nodes which contain Xml mapped fields

                bool bSubFldr = false;
                // A folder with a Folder ancestor is created with the sub-folder flag set.
                if (folderNode.SelectSingleNode("ancestor::Folder") != null)
                    bSubFldr = true;

                IGaltarixCaptureCommand command = new CreateFolderCommand(importer, _config, sFolderClassName, true, bSubFldr, _msg, _att2Doc);
                if (command.Execute())
                {
                    if (fieldsList != null)
                    {
                        int error = ImportFields(_msg, fieldsList, _importer);
                        if (error != 0)
                            return error;
                    }
                    else
                    {
                        _logger.Error(string.Format("Folder with the folder class '{0}' doesn't contain neither any documents nor index fields", sFolderClassName));
                        return (int)eConnectorError.NO_VALUES_IN_FOLDER_INDEX_FIELDS;
                    }
                }
                else
                {
                    SetLastError(command.GetLastError());
                    return command.GetLastError();
                }
            }
            // Folder field values come from the message's MappedFolderFields, not from the XML
            // just walked; see ImportFolderFieldsCommand.
            IGaltarixCaptureCommand fieldCommand = new ImportFolderFieldsCommand(importer, _config, _msg);
            if (fieldCommand.Execute())
            {

            }
            else
            {
                SetLastError(fieldCommand.GetLastError());
                return fieldCommand.GetLastError();
            }

            return 0;
        }

        /// <summary>
        /// For each Document element, resolves a form type, runs the before-document script
        /// command, creates the document, and then imports the element's child containers through
        /// ImportFields, where they are flagged as document-level. Stops at the first failure and
        /// returns its code.
        /// </summary>
        private int DocumentHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bIsDocument)
        {
            foreach (XmlNode docNode in FieldNodesList)
            {
                string sFormTypeName = GetNameValueAttributes(docNode, "FormTypeName");
                // Form type fallback order: the FormTypeName attribute, then the configured
                // FormType when DoAssignFormType() is true, then, in LoosePages mode only, the
                // importer's form type when exactly one exists. In any other case the name stays
                // empty.
                if (string.IsNullOrEmpty(sFormTypeName))
                {
                    if (_config.DoAssignFormType())
                    {
                        sFormTypeName = _config.FormType;
                    }
                    else
                    {
                        if (_config.XmlMappingMode == eXmlMappingMode.LoosePages)
                        {
                            Galtarix.AscentCaptureModule.FormTypes formTypes = importer.DocumentFormTypes;
                            if (formTypes != null)
                            {
                                if (formTypes.Count == 1)
                                {
                                    sFormTypeName = formTypes[1].Name;
                                }
                            }
                        }

                    }
                }

                bool bSubDoc = false;
                // A document with a Folder ancestor is created with the sub-document flag set.
                if (docNode.SelectSingleNode("ancestor::Folder") != null)
                    bSubDoc = true;

                List<Galtarix.PRINOLOR.ImportConnector.Messages.Attachment> docMatchedAthList = null;
                // Attachments are gathered only so the script can see them. Each Page under a
                // direct Pages child is matched with GetMatchedAttachment, the same matching
                // PageHandler uses. Without a script, the command receives null instead of a list.
                if(_docScript != null)
                {
                    // collect the attachments for the document node for scripting purpose

                    docMatchedAthList = new List<Galtarix.PRINOLOR.ImportConnector.Messages.Attachment>();
                    foreach (XmlNode child in docNode.ChildNodes)
                    {
                        if (child.Name != "Pages")
                            continue;

                        foreach(XmlNode page in child.ChildNodes)
                        {
                            if (page.Name != "Page")
                                continue;

                            string sImportFilePath = GetNameValueAttributes(page, "ImportFileName");
                            List<Galtarix.PRINOLOR.ImportConnector.Messages.Attachment> matchedAthList = GetMatchedAttachment(sImportFilePath);

                            docMatchedAthList.AddRange(matchedAthList);
                        }
                    }
                }

                // The script command always runs before CreateDocumentCommand, and its failure
                // code is returned before the document is created.
                IGaltarixCaptureCommand befDocCommand = new BeforeDocumentImportScriptCommand(_msg, _docScript, null, docMatchedAthList);
                if (!befDocCommand.Execute())
                    return befDocCommand.GetLastError();


                IGaltarixCaptureCommand command = new CreateDocumentCommand(importer, _config, string.Empty, sFormTypeName, bSubDoc, _msg, _att2Doc);

                if (command.Execute())
                {
                    XmlNodeList fieldsList = docNode.SelectNodes("*"); // Getting all nodes which contain Xml mapped fields

                    if (fieldsList != null)
                    {
                        int error = ImportFields(_msg, fieldsList, _importer);
                        if (error != 0)
                            return error;
                    }
                    else
                    {
                        _logger.Error(string.Format("Document with formtype '{0}' doesn't contain any pages", sFormTypeName));
                        return (int)eConnectorError.BATCH_DOCUMENTS_NO_PAGES;
                    }
                }
                else
                {
                    SetLastError(command.GetLastError());
                    return command.GetLastError();
                }
            }

            return 0;
        }

        /// <summary>
        /// Fills document tables. For each table element, checks that the table definition exists,
        /// then adds one row per TableRow and sets that row's IndexFields values. A missing table
        /// or column is skipped or rejects the message, as DoRejectMsgOnXMLMismatch decides.
        /// Failing to add a row, read the table's fields or set a value returns an error code.
        /// </summary>
        private int TableHandler(XmlNodeList FieldNodesList, GaltarixCaptureImportWrapper importer, bool bIsDocument)
        {
            foreach (XmlNode tableNode in FieldNodesList)
            {
                string tableNodeName = GetNameValueAttributes(tableNode, "Name");
                XmlNodeList tableRowNodeList = tableNode.SelectNodes("TableRows/TableRow");
                System.Collections.IEnumerator enumerator = tableRowNodeList.GetEnumerator();
                // AddTableRow receives rowCount - 1, and values go to row rowCount. Trace: the
                // first TableRow calls AddTableRow(name, -1), rowCount is raised to 1, and row 1
                // is filled. rowCount then becomes 2, so the second TableRow calls
                // AddTableRow(name, 1) and fills row 2, and the third calls AddTableRow(name, 2)
                // and fills row 3.
                int rowCount = 0;

                if (!importer.ExistsTableDefinition(tableNodeName))
                {
                    string errMessage = string.Format("Table definition '{0}' to the table doesn't exist ", tableNodeName);

                    if (!DoRejectMsgOnXMLMismatch(errMessage, "Continue processing next table"))
                        continue;
                    else
                        return (int)eConnectorError.MAILBOX_TABLE_DEFINITON_NOT_EXIST;
                }

                IDictionary<string, Galtarix.AscentCaptureModule.IndexField> tableFields = null;
                System.Xml.XmlNode rowNode;
                while (enumerator.MoveNext())
                {
                    rowNode = (System.Xml.XmlNode)enumerator.Current;

                    _logger.Debug("Adding table row: " + (rowCount - 1).ToString());
                    if (importer.AddTableRow(tableNodeName, rowCount - 1))
                    {
                        _logger.Debug("Success ...");

                        // Get all fields associated with table in a dictionary.
                        if (rowCount == 0)
                        {
                            rowCount = 1;
                        }

                        if (rowCount == 1)
                        {
                            _logger.Debug("Getting table fields ...");
                            // The table's index fields are read once, for row 1, and the same
                            // dictionary checks the column names of every later row.
                            tableFields = importer.GetTableIndexFields(tableNodeName, rowCount);
                            if (tableFields == null)
                            {
                                return (int)eConnectorError.BATCH_TABLE_COULD_NOT_GET_TABLE_INDEX_FIELDS;
                            }
                            else
                            {
                                foreach (KeyValuePair<String, Galtarix.AscentCaptureModule.IndexField> kvp in tableFields)
                                {
                                    _logger.Debug(kvp.Key);
                                }
                            }

                        }

                        _logger.Debug("Adding row field values ...");

                        // Now add the fields and set their values.
                        foreach (System.Xml.XmlNode indexFieldNode in rowNode.SelectNodes("IndexFields/*"))
                        {
                            string fieldName = GetNameValueAttributes(indexFieldNode, "Name");
                            string value = GetNameValueAttributes(indexFieldNode, "Value");

                            // This column is unavailable in the table instance
                            bool containsTableIndexField = tableFields.ContainsKey(fieldName);
                            _logger.Debug("Field exists? ..." + fieldName + " ... " + Convert.ToString(containsTableIndexField));

                            // An unknown column is skipped on its own while the rest of the row
                            // continues, or it rejects the message, depending on
                            // DoRejectMsgOnXMLMismatch.
                            if (!containsTableIndexField)
                            {
                                string errMessage = string.Format("Error adding document table field '{0}' to the table '{1}'",
                                   fieldName, tableNodeName);

                                if (!DoRejectMsgOnXMLMismatch(errMessage, "Continue processing next table field"))
                                    continue;
                                else
                                    return (int)eConnectorError.MAILBOX_TABLE_FIELD_INVALID_FIELD;
                            }
                            else
                            {
                                _logger.Debug("table node name:" + tableNodeName + ", row: " + rowCount + ", indexField name: " + fieldName  + ", value from xml: " + value);

                                if (!importer.SetTableFieldValue(tableNodeName, rowCount, fieldName, value))
                                {
                                    _logger.Debug("Could not set table field value");
                                    return (int)eConnectorError.BATCH_TABLE_COULD_NOT_GET_TABLE_INDEX_FIELDS;
                                }
                            }
                        }

                    }
                    else
                    {
                        return (int)eConnectorError.BARCH_TABLE_COULD_NOT_ADD_TABLE_NEW_ROW;
                    }

                    rowCount++;
                }
            }// for table node 

            return 0;
        }

        #region Utilities

        /// <summary>
        /// Returns the attribute's text, or an empty string when the attribute is absent, so
        /// callers test with string.IsNullOrEmpty rather than null.
        /// </summary>
        private string GetNameValueAttributes(XmlNode Node, string sName)
        {
            string attributesValue = string.Empty;
            System.Xml.XmlAttribute sNameAttribute;
            sNameAttribute = Node.Attributes[sName];
            if (sNameAttribute != null)
            {
                attributesValue = sNameAttribute.InnerText;
            }
            return attributesValue;

        }
        /// <summary>
        /// Uses the configured MsgImportMode to decide whether a mismatch between the XML and the
        /// batch definition rejects the message; it returns true only for RejectMsgOnMissingField.
        /// ContinueImportAndSendToQC continues but marks the message as a fault message.
        /// ContinueImportOnMissingField and any other mode simply continue.
        /// </summary>
        private bool DoRejectMsgOnXMLMismatch(string errMessage, string errInformation)
        {

            switch (_config.MsgImportMode)
            {

                case eMsgImportMode.ContinueImportOnMissingField:
                    _logger.Info(string.Format("{0}\n{1}", " Mismatched configuration.", errInformation));
                    _logger.Info(errMessage);
                    break;
                case eMsgImportMode.RejectMsgOnMissingField:
                    _logger.Info("Mismatched configuration.Rejecting message.");
                    _logger.Error(errMessage);
                    return true;
                case eMsgImportMode.ContinueImportAndSendToQC:
                    //route to fault queue for manual indexing
                    _logger.Info(string.Format("{0}\n{1}", " Mismatched configuration.", errInformation));
                    _logger.Info(errMessage);
                    _msg.isFaultMessage = true;
                    break;
                default:
                    break;
            }
            return false;
        }


        #endregion
    }
}
