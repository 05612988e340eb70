/*
 * Builds the ordered BatchCommand queues that drive an import into the capture destination, and
 * decides which attachments become image imports. The public builders cover a full configuration
 * check that creates and deletes a test batch, a light class check, the shared login and
 * batch-creation steps, and the main per-message queue, which is chosen by XML mapping mode and
 * the document-per-attachment setting. While building, some commands run at once (message file
 * handling, message initialization, VRS processing) and their results shape what is queued; the
 * rest run later from the queue. The main builders may also change importer state (document-level
 * processing, automatic separation), mark a message rejected, or record skipped originals in
 * att2Doc. Each main queue ends with an optional attachment import and then CloseBatchCommand.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
  internal class BatchCommandFactory
  {
    private Common.DORVOLINLog.Logger _logger = Common.DORVOLINLog.Logger.GetLoggerInstance(typeof (BatchCommandFactory));

    /// <summary>
    /// Builds a full round trip against the destination: check the batch class, log out any open
    /// session, log in, create a test batch with an empty message list and no name formatter,
    /// create a folder and a document for a blank Message, delete the batch, then log out again.
    /// The same logout command instance runs twice, so any state it keeps is shared by both runs.
    /// </summary>
    public BatchCommand CreateConfigCheckCommandQueue(
      GaltarixCaptureImportWrapper importer,
      DestinationConfig config)
    {
      BatchCommand batchCommand = new BatchCommand();
      // Passes null for the message list, unlike CreateCommonCommands, which passes the processed
      // messages.
      IGaltarixCaptureCommand cmd1 = new CheckBatchClassCommand(config, config.BatchClass, (List<Message>) null);
      batchCommand.Queue(cmd1);
      IGaltarixCaptureCommand logoutCmd = new GaltarixCaptureLogoutCommand(importer, config, true);
      batchCommand.Queue(logoutCmd);
      IGaltarixCaptureCommand cmd3 = new GaltarixCaptureLoginCommand(importer, config);
      batchCommand.Queue(cmd3);
      IGaltarixCaptureCommand cmd4 = new CreateBatchCommand(importer, config, config.BatchClass, config.BatchPriority, new List<Message>(), (IBatchNameFormatter) null);
      batchCommand.Queue(cmd4);
      IGaltarixCaptureCommand cmd5 = new CreateFolderCommand(importer, config, config.FolderClass, config.DoCreateFolder(), false, new Message());
      batchCommand.Queue(cmd5);
      IGaltarixCaptureCommand cmd6 = new CreateDocumentCommand(importer, config, config.DocumentClass, config.FormType, config.DoCreateFolder(), new Message());
      batchCommand.Queue(cmd6);
      IGaltarixCaptureCommand cmd7 = new DeleteBatchCommand(importer);
      batchCommand.Queue(cmd7);
      // Reuses logoutCmd, the logout command already queued before login, so the test batch's
      // session is closed after the delete.
      batchCommand.Queue(logoutCmd);
      return batchCommand;
    }

    /// <summary>
    /// Checks the batch, document and folder classes only; it takes no importer, so nothing is
    /// logged in or created.
    /// </summary>
    public BatchCommand CreateLightConfigCheckCommandQueue(DestinationConfig config)
    {
      BatchCommand batchCommand = new BatchCommand();
      IGaltarixCaptureCommand cmd1 = new CheckBatchClassCommand(config, config.BatchClass, (List<Message>) null);
      batchCommand.Queue(cmd1);
      IGaltarixCaptureCommand cmd2 = new CheckDocumentClassCommand(config);
      batchCommand.Queue(cmd2);
      IGaltarixCaptureCommand cmd3 = new CheckFolderClassCommand(config);
      batchCommand.Queue(cmd3);
      return batchCommand;
    }

    /// <summary>
    /// Queues login, optional XML rendering per message, the batch class check and batch creation.
    /// VRS processing is not queued: it executes immediately for each message while the queue is
    /// being built.
    /// </summary>
    public BatchCommand CreateCommonCommands(
      GaltarixCaptureImportWrapper importer,
      ProcessMessageResult processResult,
      ConnectionConfig connectionConfig,
      DestinationConfig config,
      IBatchNameFormatter batchNaming)
    {
      BatchCommand batchCommand = new BatchCommand();
      IGaltarixCaptureCommand cmd1 = new GaltarixCaptureLoginCommand(importer, config);
      batchCommand.Queue(cmd1);
      // These start from the configuration but are overwritten by every message, so the batch uses
      // the last message's values. For example, messages with (class X, priority 5) then (class Y,
      // priority 3) give a batch of class Y with priority 3; with no messages the configured
      // values stay.
      string batchClassName = config.BatchClass;
      int batchPriority = config.BatchPriority;
      foreach (Message processedMessage in processResult.ProcessedMessages)
      {
        if (config.XmlRendering)
        {
          XmlRenderingCommand cmd2 = new XmlRenderingCommand(importer, connectionConfig, config, processedMessage);
          batchCommand.Queue(cmd2);
        }
        batchClassName = processedMessage.BatchClassName;
        batchPriority = processedMessage.BatchPriority;
        if (config.VrsProcessing != eVRSProcessing.None)
        {
          // VRS runs when the VRS feature license check passes or when the instance number is
          // above zero; otherwise an error is logged and the message continues without VRS.
          if (LicensePool.Instance().IsFeatureLicenseOk("http://localhost", eKICEDFeatures.VRS) || AEFImportConnector.InstanceNumber > 0)
          {
            VRSCommandFactory.CreateVRSCommand(processedMessage, config).Execute();
          }
          else
          {
            string empty = string.Empty;
            string logText = !Config.Brand.BrandProviderRegistry.IsPRINOLOR ? empty + "VRS processing configured, but your license does not support this feature:GARDANIX Electronic Documents VRS " : empty + "VRS processing configured, but your license does not support this feature:KCC VRS ";
            this._logger.Error(logText);
          }
        }
      }
      IGaltarixCaptureCommand cmd3 = new CheckBatchClassCommand(config, batchClassName, processResult.ProcessedMessages);
      batchCommand.Queue(cmd3);
      IGaltarixCaptureCommand cmd4 = new CreateBatchCommand(importer, config, batchClassName, batchPriority, processResult.ProcessedMessages, batchNaming);
      batchCommand.Queue(cmd4);
      return batchCommand;
    }

    /// <summary>
    /// XmlAutoImport and LoosePages share the auto-import builder; every other mode uses one
    /// document per attachment if CreateDocPerAttachment is set, and one document per message
    /// otherwise.
    /// </summary>
    public BatchCommand CreateCommandQueue(
      GaltarixCaptureImportWrapper importer,
      ProcessMessageResult processResult,
      ConnectionConfig connectionConfig,
      DestinationConfig config,
      IDocumentScript2 docScript,
      bool isDocLevelProcessing,
      Attachment2DocAssignments att2Doc,
      bool usePageImportOptimization)
    {
      switch (config.XmlMappingMode)
      {
        case eXmlMappingMode.XmlAutoImport:
        case eXmlMappingMode.LoosePages:
          return this.CreateCommandXmlAutoImport(importer, processResult, connectionConfig, config, docScript, isDocLevelProcessing, att2Doc, usePageImportOptimization);
        default:
          if (config.CreateDocPerAttachment)
            return this.CreateCommandDocPerAttachment(importer, processResult, connectionConfig, config, docScript, isDocLevelProcessing, att2Doc, usePageImportOptimization);
          return this.CreateCommandDocPerMessage(importer, processResult, connectionConfig, config, docScript, isDocLevelProcessing, att2Doc, usePageImportOptimization);
      }
    }

    /// <summary>
    /// For each message, file handling and initialization execute now; a message that initializes
    /// is queued as before-message script, auto XML field import and finalize. After all messages
    /// come the optional attachment import and the batch close.
    /// </summary>
    private BatchCommand CreateCommandXmlAutoImport(
      GaltarixCaptureImportWrapper importer,
      ProcessMessageResult processResult,
      ConnectionConfig connectionConfig,
      DestinationConfig config,
      IDocumentScript2 docScript,
      bool isDocLevelProcessing,
      Attachment2DocAssignments att2Doc,
      bool usePageImportOptimization)
    {
      BatchCommand batchCommand = new BatchCommand();
      int msgIndex = 0;
      foreach (Message processedMessage in processResult.ProcessedMessages)
      {
        // Messages are numbered 0, 1, 2 in the order of ProcessedMessages.
        processedMessage.MsgIndex = msgIndex++;
        IGaltarixCaptureCommand manageFilesCmd = new ManageMessageFilesCommand(processedMessage, docScript, config);
        IGaltarixCaptureCommand initializeCmd = new InitializeMessageCommand(processedMessage);
        IGaltarixCaptureCommand finalizeCmd = new FinalizeMessageCommand(importer, processedMessage, config, (Attachment2DocAssignments) null, usePageImportOptimization);
        manageFilesCmd.Execute();
        // A message that fails to initialize is still finalized. Its import commands are left out
        // and the remaining messages are processed as usual.
        if (!initializeCmd.Execute())
        {
          batchCommand.Queue(initializeCmd);
          batchCommand.Queue(finalizeCmd);
          continue;
        }
        // Originals count against document-level processing only when an original, EML or MSG
        // import option is on and originals are not saved to disk.
        bool isDocLevelProcessingPossible = this.IsDocLevelProcessingPossible(processedMessage, (config.DocumentImportOptionOriginal || config.DocumentImportOptionEml || config.DocumentImportOptionMSG) && !config.SaveOriginals2Disk);
        if (isDocLevelProcessing && (!isDocLevelProcessingPossible || processResult.ProcessedMessages.Count > 1))
        {
          this._logger.Warn("The message has more than one attachment or the configured batch size is > 1. Cannot process documents as independent batches. Turning off Process Documents as Independent batches.");
          importer.SetDocumentLevelProcessing(false);
          // Clearing the parameter keeps document-level processing off for the remaining messages,
          // so this warning is logged at most once per call.
          isDocLevelProcessing = false;
        }
        IGaltarixCaptureCommand cmd5 = new BeforeMessageImportScriptCommand(processedMessage, docScript);
        batchCommand.Queue(cmd5);
        IGaltarixCaptureCommand cmd6 = new ImportAutoXmlFields(importer, connectionConfig.Id, config, processedMessage, docScript, isDocLevelProcessing, isDocLevelProcessingPossible, att2Doc, usePageImportOptimization);
        batchCommand.Queue(cmd6);
        // finalizeCmd was built with no attachment assignments, unlike the finalize command in the
        // other two builders.
        batchCommand.Queue(finalizeCmd);
      }
      // With page import optimization, one ImportAttachmentsCommand covers the whole result and
      // runs after all messages, before the batch is closed.
      if (usePageImportOptimization)
      {
        IGaltarixCaptureCommand cmd = new ImportAttachmentsCommand(importer, processResult, config, att2Doc);
        batchCommand.Queue(cmd);
      }
      IGaltarixCaptureCommand cmd7 = new CloseBatchCommand(importer, processResult, config, connectionConfig.Id);
      batchCommand.Queue(cmd7);
      return batchCommand;
    }

    /// <summary>
    /// Queues, for each message that initializes, folder and document creation, field mapping, both
    /// before-import scripts, image imports and field imports, then finalize. The batch close comes
    /// last.
    /// </summary>
    private BatchCommand CreateCommandDocPerMessage(
      GaltarixCaptureImportWrapper importer,
      ProcessMessageResult processResult,
      ConnectionConfig connectionConfig,
      DestinationConfig config,
      IDocumentScript2 docScript,
      bool isDocLevelProcessing,
      Attachment2DocAssignments att2Doc,
      bool usePageImportOptimization)
    {
      BatchCommand batchCommand = new BatchCommand();
      List<Message> processedMessages = processResult.ProcessedMessages;
      int msgIndex = 0;
      foreach (Message msg in processedMessages)
      {
        msg.MsgIndex = msgIndex++;
        IGaltarixCaptureCommand manageFilesCmd = new ManageMessageFilesCommand(msg, docScript, config);
        IGaltarixCaptureCommand initializeCmd = new InitializeMessageCommand(msg);
        IGaltarixCaptureCommand finalizeCmd = new FinalizeMessageCommand(importer, msg, config, att2Doc, usePageImportOptimization);
        manageFilesCmd.Execute();
        if (!initializeCmd.Execute())
        {
          batchCommand.Queue(initializeCmd);
          batchCommand.Queue(finalizeCmd);
        }
        else
        {
          bool countOriginals = (config.DocumentImportOptionOriginal || config.DocumentImportOptionEml || config.DocumentImportOptionMSG) && !config.SaveOriginals2Disk;
          bool isDocLevelProcessingPossible = this.IsDocLevelProcessingPossible(msg, countOriginals);
          // True only for a single-message batch in which document-level processing is requested
          // and possible; the non-short-circuit & gives the same result as && here.
          bool processAsIndependentBatch = processedMessages.Count == 1 & isDocLevelProcessingPossible & isDocLevelProcessing;
          // The parameter is not reset here, so with several messages this warning and the
          // importer call repeat for each initialized message.
          if (isDocLevelProcessing && (!isDocLevelProcessingPossible || processedMessages.Count > 1))
          {
            this._logger.Warn("The message has more than one attachment or the configured batch size is > 1. Cannot process documents as independent batches. Turning off Process Documents as Independent batches.");
            importer.SetDocumentLevelProcessing(false);
          }
          // Independent batches are turned off when real documents are created.
          // processAsIndependentBatch keeps its value, though, so the image import is still queued
          // after the field imports below.
          if (config.DoCreateDocument() & processAsIndependentBatch)
          {
            this._logger.Warn("Document level processing is only supported with document class loose pages setting. Cannot process documents as independent batches. Turning off Process Documents as Independent batches.");
            importer.SetDocumentLevelProcessing(false);
          }
          // Automatic separation is switched off on the importer whenever documents are created.
          if (config.DoCreateDocument() && importer.IsAutomaticSeparationAndFormIDEnabled())
          {
            this._logger.Warn("Automatic separation is only supported with loose pages setting. Turning off Automatic separation in the scan.exe.");
            importer.EnableAutomaticSeparationAndFormID(false);
          }
          // Also passed to the image import as moveToDocument.
          bool createDocument = config.DoCreateDocument();
          if (createDocument)
          {
            // A folder and its field mapping are queued only when documents are created; the
            // document itself is queued either way.
            IGaltarixCaptureCommand cmd4 = new CreateFolderCommand(importer, config, config.FolderClass, config.DoCreateFolder(), false, msg, att2Doc);
            batchCommand.Queue(cmd4);
            IGaltarixCaptureCommand cmd5 = new MapFolderFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd5);
          }
          IGaltarixCaptureCommand cmd6 = new CreateDocumentCommand(importer, config, config.DocumentClass, config.FormType, config.DoCreateFolder(), msg, att2Doc);
          batchCommand.Queue(cmd6);
          IGaltarixCaptureCommand cmd7 = new MapIndexFieldsCommand(importer, config, msg);
          batchCommand.Queue(cmd7);
          IGaltarixCaptureCommand cmd8 = new BeforeMessageImportScriptCommand(msg, docScript);
          batchCommand.Queue(cmd8);
          IGaltarixCaptureCommand cmd9 = new BeforeDocumentImportScriptCommand(msg, docScript, (Attachment) null, (List<Attachment>) null);
          batchCommand.Queue(cmd9);
          if (!processAsIndependentBatch)
          {
            BatchCommandFactory.CreateImportImageCommands(importer, connectionConfig, config, batchCommand, msg, createDocument, att2Doc, usePageImportOptimization);
          }
          // None imports mapped index, folder and batch fields; Simple imports five named XML
          // sections; any other mode queues no field import here.
          if (config.XmlMappingMode == eXmlMappingMode.None)
          {
            IGaltarixCaptureCommand cmd10 = new ImportIndexFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd10);
            IGaltarixCaptureCommand cmd11 = new ImportFolderFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd11);
            IGaltarixCaptureCommand cmd12 = new ImportBatchFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd12);
          }
          else if (config.XmlMappingMode == eXmlMappingMode.Simple)
          {
            IGaltarixCaptureCommand cmd13 = new ImportXmlFields(importer, "BatchFields", config, msg);
            batchCommand.Queue(cmd13);
            IGaltarixCaptureCommand cmd14 = new ImportXmlFields(importer, "FolderFields", config, msg);
            batchCommand.Queue(cmd14);
            IGaltarixCaptureCommand cmd15 = new ImportXmlFields(importer, "DocumentFields", config, msg);
            batchCommand.Queue(cmd15);
            IGaltarixCaptureCommand cmd16 = new ImportXmlFields(importer, "DocumentTables", config, msg);
            batchCommand.Queue(cmd16);
            IGaltarixCaptureCommand cmd17 = new ImportXmlFields(importer, "ExpectedBatchTotalFields", config, msg);
            batchCommand.Queue(cmd17);
          }
          if (processAsIndependentBatch)
          {
            BatchCommandFactory.CreateImportImageCommands(importer, connectionConfig, config, batchCommand, msg, createDocument, att2Doc, usePageImportOptimization);
          }
          batchCommand.Queue(finalizeCmd);
        }
      }
      if (usePageImportOptimization)
      {
        IGaltarixCaptureCommand cmd = new ImportAttachmentsCommand(importer, processResult, config, att2Doc);
        batchCommand.Queue(cmd);
      }
      IGaltarixCaptureCommand cmd18 = new CloseBatchCommand(importer, processResult, config, connectionConfig.Id);
      batchCommand.Queue(cmd18);
      return batchCommand;
    }

    /// <summary>
    /// Imports each attachment as its own document. Document-level processing is always turned off
    /// when requested, and folder and batch fields are imported once per message after the
    /// per-attachment commands.
    /// </summary>
    private BatchCommand CreateCommandDocPerAttachment(
      GaltarixCaptureImportWrapper importer,
      ProcessMessageResult processResult,
      ConnectionConfig connectionConfig,
      DestinationConfig config,
      IDocumentScript2 docScript,
      bool isDocLevelProcessing,
      Attachment2DocAssignments att2Doc,
      bool usePageImportOptimization)
    {
      BatchCommand batchCommand = new BatchCommand();
      List<Message> processedMessages = processResult.ProcessedMessages;
      int msgIndex = 0;
      foreach (Message msg in processedMessages)
      {
        msg.MsgIndex = msgIndex++;
        IGaltarixCaptureCommand manageFilesCmd = new ManageMessageFilesCommand(msg, docScript, config);
        IGaltarixCaptureCommand initializeCmd = new InitializeMessageCommand(msg);
        IGaltarixCaptureCommand finalizeCmd = new FinalizeMessageCommand(importer, msg, config, att2Doc, usePageImportOptimization);
        manageFilesCmd.Execute();
        if (!initializeCmd.Execute())
        {
          batchCommand.Queue(initializeCmd);
          batchCommand.Queue(finalizeCmd);
        }
        else
        {
          if (isDocLevelProcessing)
          {
            this._logger.Warn("The destination has been configured to import each attachment as a new document. Cannot process documents as independent batches. Turning off Process Documents as Independent batches.");
            importer.SetDocumentLevelProcessing(false);
          }
          if (config.DoCreateDocument() && importer.IsAutomaticSeparationAndFormIDEnabled())
          {
            this._logger.Warn("Automatic separation is only supported with loose pages setting. Turning off Automatic separation in the scan.exe.");
            importer.EnableAutomaticSeparationAndFormID(false);
          }
          bool createDocument = config.DoCreateDocument();
          // With loose pages no folder is created, but the per-attachment helper still queues its
          // commands, with moveToDocument false.
          if (!createDocument)
          {
            this._logger.Warn("The destination has been configured to import each attachment as a new document, but loose pages has been selected. The message content will be imported as loose pages and no folders will be created.");
          }
          else
          {
            IGaltarixCaptureCommand cmd4 = new CreateFolderCommand(importer, config, config.FolderClass, config.DoCreateFolder(), false, msg, att2Doc);
            batchCommand.Queue(cmd4);
            IGaltarixCaptureCommand cmd5 = new MapFolderFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd5);
          }
          IGaltarixCaptureCommand cmd6 = new BeforeMessageImportScriptCommand(msg, docScript);
          batchCommand.Queue(cmd6);
          BatchCommandFactory.CreateDocumentPerAttachmentCommandQueue(importer, connectionConfig, config, docScript, batchCommand, msg, createDocument, msg.BodyAttachments, att2Doc, usePageImportOptimization);
          // Index and document fields are imported per attachment by the helper, so only folder
          // and batch level imports are queued here.
          if (config.XmlMappingMode == eXmlMappingMode.None)
          {
            IGaltarixCaptureCommand cmd7 = new ImportFolderFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd7);
            IGaltarixCaptureCommand cmd8 = new ImportBatchFieldsCommand(importer, config, msg);
            batchCommand.Queue(cmd8);
          }
          else if (config.XmlMappingMode == eXmlMappingMode.Simple)
          {
            IGaltarixCaptureCommand cmd9 = new ImportXmlFields(importer, "BatchFields", config, msg);
            batchCommand.Queue(cmd9);
            IGaltarixCaptureCommand cmd10 = new ImportXmlFields(importer, "FolderFields", config, msg);
            batchCommand.Queue(cmd10);
            IGaltarixCaptureCommand cmd11 = new ImportXmlFields(importer, "ExpectedBatchTotalFields", config, msg);
            batchCommand.Queue(cmd11);
          }
          batchCommand.Queue(finalizeCmd);
        }
      }
      if (usePageImportOptimization)
      {
        IGaltarixCaptureCommand cmd = new ImportAttachmentsCommand(importer, processResult, config, att2Doc);
        batchCommand.Queue(cmd);
      }
      IGaltarixCaptureCommand cmd12 = new CloseBatchCommand(importer, processResult, config, connectionConfig.Id);
      batchCommand.Queue(cmd12);
      return batchCommand;
    }

    /// <summary>
    /// For each attachment that is not a skipped original and passes the root XML check, queues
    /// document creation, index mapping, the before-document script for that attachment, the image
    /// import and the document field imports.
    /// </summary>
    private static void CreateDocumentPerAttachmentCommandQueue(
      GaltarixCaptureImportWrapper importer,
      ConnectionConfig connectionConfig,
      DestinationConfig config,
      IDocumentScript2 docScript,
      BatchCommand bc,
      Message msg,
      bool moveToDocument,
      List<Attachment> attachments,
      Attachment2DocAssignments att2Doc,
      bool usePageImportOptimization)
    {
      foreach (Attachment att in attachments)
      {
        if (!BatchCommandFactory.SkipOriginal(config, att))
        {
          bool bImportRenderedXml = false;
          bool rootXml = BatchCommandFactory.CheckImportRootXml(config, att, ref bImportRenderedXml);
          // DocConversionError may just have been set by CheckImportRootXml. The check runs before
          // the deleted and DoImport filters, so any listed attachment with an error rejects the
          // message; the loop stops, but commands already queued for earlier attachments stay.
          if (att.DocConversionError != "" && config.RejectOnDocConvError)
          {
            msg.SetRejected(GaltarixCaptureCommandBase.ResolveErrorCode(GaltarixCaptureCommandBase.MESSAGE_ERROR_DOCUMENT_CONVERSION, att.DocConversionError));
            break;
          }
          if ((att.pageInfo == null || !att.pageInfo.IsDeleted) && att.DoImport & rootXml)
          {
            IGaltarixCaptureCommand cmd1 = new CreateDocumentCommand(importer, config, config.DocumentClass, config.FormType, config.DoCreateFolder(), msg, att2Doc);
            bc.Queue(cmd1);
            IGaltarixCaptureCommand cmd2 = new MapIndexFieldsCommand(importer, config, msg);
            bc.Queue(cmd2);
            IGaltarixCaptureCommand cmd3 = new BeforeDocumentImportScriptCommand(msg, docScript, att, (List<Attachment>) null);
            bc.Queue(cmd3);
            IGaltarixCaptureCommand cmd4 = new ImportImageCommand(importer, connectionConfig.Id, config, msg, att, moveToDocument, att2Doc, usePageImportOptimization);
            bc.Queue(cmd4);
            if (config.XmlMappingMode == eXmlMappingMode.None)
            {
              IGaltarixCaptureCommand cmd5 = new ImportIndexFieldsCommand(importer, config, msg);
              bc.Queue(cmd5);
            }
            else if (config.XmlMappingMode == eXmlMappingMode.Simple)
            {
              IGaltarixCaptureCommand cmd6 = new ImportXmlFields(importer, "DocumentFields", config, msg);
              bc.Queue(cmd6);
              IGaltarixCaptureCommand cmd7 = new ImportXmlFields(importer, "DocumentTables", config, msg);
              bc.Queue(cmd7);
            }
            else
              throw new System.Exception("Generic XML mapping not supported");
          }
        }
      }
    }

    /// <summary>
    /// True only when originals are saved to disk and the attachment counts as a processed
    /// original; callers then leave it out of the image import.
    /// </summary>
    public static bool SkipOriginal(DestinationConfig config, Attachment att)
    {
      return config.SaveOriginals2Disk && BatchCommandFactory.IsProcessedAsOriginal(config, att);
    }

    /// <summary>
    /// Rules are tried in order. An original non-EML, non-MSG file with a root XML, XML rendering
    /// off, PDF or TIFF conversion on and original import on gives false. Any concatenated original
    /// gives false. Otherwise an original non-EML, non-MSG file with original import on gives true,
    /// as does an EML or MSG original whose matching import option is on. Example: an original PDF
    /// with no root XML, not concatenated and original import on falls through the first two rules
    /// and returns true.
    /// </summary>
    public static bool IsProcessedAsOriginal(DestinationConfig config, Attachment att)
    {
      if (att.IsOriginal && att.rootXml != null && !config.XmlRendering && (config.DocumentConversionOptionPdf || config.DocumentConversionOptionTiff) && !att.IsOriginalEml && !att.IsOriginalMsg && config.DocumentImportOptionOriginal)
        return false;
      if (att.IsOriginal && att.isConcatenatedFile)
        return false;
      if (att.IsOriginal && !att.IsOriginalEml && !att.IsOriginalMsg && config.DocumentImportOptionOriginal)
        return true;
      if (att.IsOriginal)
      {
        if (att.IsOriginalEml & config.DocumentImportOptionEml || att.IsOriginalMsg & config.DocumentImportOptionMSG)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns whether an attachment should be imported. Only attachments with a root XML whose
    /// extension is not found in SkipConvertingFileTypes are examined; all others return true and
    /// leave bImportRenderedXml untouched.
    /// </summary>
    public static bool CheckImportRootXml(
      DestinationConfig config,
      Attachment att,
      ref bool bImportRenderedXml)
    {
      bool importAttachment = true;
      string convertingFileTypes = config.SkipConvertingFileTypes;
      // The search is a case-insensitive substring search, so an extension counts as listed if its
      // text appears anywhere in the setting.
      if (att.rootXml != null && convertingFileTypes.IndexOf(att.Extension, System.StringComparison.OrdinalIgnoreCase) == -1)
      {
        bImportRenderedXml = false;
        bool convertToTiffOrPdf = config.DocumentConversionOptionPdf || config.DocumentConversionOptionTiff;
        // With original import off: no conversion gives false; conversion without XML rendering
        // gives true and records a conversion error; conversion with rendering gives false and
        // sets bImportRenderedXml.
        if (!config.DocumentImportOptionOriginal)
        {
          if (!convertToTiffOrPdf)
            importAttachment = false;
          else if (!config.XmlRendering)
          {
            att.DocConversionError = "Root XML document could not be converted as XML rendering is disabled.";
            importAttachment = true;
          }
          else
          {
            importAttachment = false;
            bImportRenderedXml = true;
          }
        }
        else if (!convertToTiffOrPdf)
          importAttachment = true;
        else if (!config.XmlRendering)
        {
          att.DocConversionError = "Root XML document could not be converted as XML rendering is disabled.";
          importAttachment = true;
        }
        else
        {
          importAttachment = true;
          bImportRenderedXml = true;
        }
      }
      return importAttachment;
    }

    /// <summary>
    /// Queues one ImportImageCommand per importable body attachment; nothing is queued when
    /// BodyAttachments is null.
    /// </summary>
    private static void CreateImportImageCommands(
      GaltarixCaptureImportWrapper importer,
      ConnectionConfig connConfig,
      DestinationConfig config,
      BatchCommand bc,
      Message msg,
      bool moveToDocument,
      Attachment2DocAssignments att2Doc,
      bool usePageImportOptimization)
    {
      if (msg.BodyAttachments == null)
        return;
      foreach (Attachment bodyAttachment in msg.BodyAttachments)
      {
        // With EDI to XML enabled, originals are never skipped here. Skipped originals are
        // recorded in att2Doc only when concatenation imports the concatenated file.
        if (BatchCommandFactory.SkipOriginal(config, bodyAttachment) && !config.EnableEdiToXML)
        {
          if (config.Concatenatefiles == eConcatenateFiles.ImportConcatenatedFile)
            att2Doc.AddSkippedOriginals(bodyAttachment.FilePath);
        }
        else
        {
          bool bImportRenderedXml = false;
          bool rootXml = BatchCommandFactory.CheckImportRootXml(config, bodyAttachment, ref bImportRenderedXml);
          // Same rule as the per-attachment helper: a conversion error rejects the message when
          // configured and stops the loop, keeping image commands already queued.
          if (bodyAttachment.DocConversionError != "" && config.RejectOnDocConvError)
          {
            msg.SetRejected(GaltarixCaptureCommandBase.ResolveErrorCode(GaltarixCaptureCommandBase.MESSAGE_ERROR_DOCUMENT_CONVERSION, bodyAttachment.DocConversionError));
            break;
          }
          if ((bodyAttachment.pageInfo == null || !bodyAttachment.pageInfo.IsDeleted) && bodyAttachment.DoImport & rootXml)
          {
            IGaltarixCaptureCommand cmd = new ImportImageCommand(importer, connConfig.Id, config, msg, bodyAttachment, moveToDocument, att2Doc, usePageImportOptimization);
            bc.Queue(cmd);
          }
        }
      }
    }

    /// <summary>
    /// Possible when at most one importable non-original exists and no importable original is
    /// counted; deleted pages and attachments with DoImport off are ignored. Example: a body and
    /// one PDF attachment, both non-original, give two and return false; one non-original plus one
    /// original with countOriginals false returns true.
    /// </summary>
    private bool IsDocLevelProcessingPossible(Message message, bool countOriginals)
    {
      bool possible = false;
      List<Attachment> importableNonOriginals = message.BodyAttachments.FindAll(att => (att.pageInfo == null || !att.pageInfo.IsDeleted) && att.DoImport && !att.IsOriginal);
      List<Attachment> importableOriginals = message.BodyAttachments.FindAll(att => (att.pageInfo == null || !att.pageInfo.IsDeleted) && att.DoImport && att.IsOriginal && countOriginals);
      if (importableNonOriginals.Count <= 1 && importableOriginals.Count == 0)
        possible = true;
      return possible;
    }
  }
}
