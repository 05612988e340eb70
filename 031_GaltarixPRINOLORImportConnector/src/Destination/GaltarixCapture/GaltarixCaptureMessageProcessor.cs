/*
 * Sends a list of messages into the capture system through an importer taken from a shared
 * registry. Each message is first marked in progress in the lock store. A batch-creation command
 * runs, then a document command queue, and a finally block logs out and releases the importer on
 * every path where one was obtained. Import errors raised by the commands reach one handler, which
 * sorts error codes into configuration errors and blocking errors; both record the error text and
 * delay every message in the queue. Process may run failed messages a second time with page import
 * optimization turned off, and separate entry points check the configuration at startup or against
 * a live importer.
 */
using System;
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Galtarix.PRINOLOR.ImportConnector.Scripting;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    class GaltarixCaptureMessageProcessor : IMessageProcessor
    {
        /// <summary>
        /// Overwritten by each ProcessInternal and public IsConfigurationOk call and released in
        /// their finally blocks, so it only refers to a usable importer during one of those calls
        /// even though the field keeps the reference afterwards.
        /// </summary>
        private GaltarixCaptureImportWrapper _importer = null;
        private DestinationConfig _config = null;
        private ConnectionConfig _connectionConfig = null;
        private IBatchNameFormatter _batchNaming = null;
        private IDocumentScript2 _documentScript = null;
        private IReRouteScript _reRouteScript = null;
        private IMessageQueue _messageQueue = null;

        /// <summary>
        /// Set by OnBlockingError and reset by ClearLastError, which ProcessInternal calls at its
        /// start, so after a retry in Process it reflects only the second run.
        /// </summary>
        private bool _stopSignal = false;
        private bool _configErrors = false;
        private string _lastError = null;
        private Common.DORVOLINLog.Logger _logger = Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(GaltarixCaptureMessageProcessor));

        public GaltarixCaptureMessageProcessor(ConnectionConfig connectionConfig, DestinationConfig config, IDocumentScript2 documentScript, IReRouteScript reRoutingscp, IBatchNameFormatter batchNaming, IMessageQueue queue)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "GaltarixCaptureMessageProcessor");
            // Sets _lastError to an empty string rather than null, so GetLastError returns an
            // empty string until an error is recorded.
            ClearLastError();
            _config = config;
            _documentScript = documentScript;
            _reRouteScript = reRoutingscp;
            _batchNaming = batchNaming;
            _messageQueue = queue;
            _connectionConfig = connectionConfig;
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "GaltarixCaptureMessageProcessor");
        }

        /// <summary>
        /// Only RerouteScript is mapped; any other scriptType value returns null.
        /// </summary>
        public object GetScript(scriptType type)
        {
            object script = null;
            switch(type)
            {
                case scriptType.RerouteScript:
                    script = _reRouteScript;
                    break;
            }
            return script;
        }
        /// <summary>
        /// Delays every message in the queue, not only the batch being processed, with the
        /// processor break code, then raises the stop signal that HasStopSignal reports.
        /// </summary>
        private void OnBlockingError(string errorMessage)
        {
            _lastError = errorMessage;
            SetAllDelayed(_messageQueue.GetMessages(), errorMessage);
            _stopSignal = true;
        }
        /// <summary>
        /// Same delaying as a blocking error, but it sets the configuration flag instead of the
        /// stop signal.
        /// </summary>
        private void OnConfigurationError(string errorMessage)
        {
            _lastError = errorMessage;
            SetAllDelayed(_messageQueue.GetMessages(), errorMessage);
            _configErrors = true;
        }

        private void SetAllDelayed(List<Message> messageList, string message)
        {
            foreach(Message m in messageList)
            {
                m.SetDelayed(message, eBreakCodes.eBreakMessageProcessor);
            }
        }

        /// <summary>
        /// Get MessageQueue of Processor
        /// </summary>
        public IMessageQueue GetQueue()
        {
            return _messageQueue;
        }
        /// <summary>
        /// Get config of Processor
        /// </summary>
        public DestinationConfig GetConfig()
        {
            return _config;
        }

        /// <summary>
        /// Does the processor run on invalid configuration
        /// </summary>
        public bool HasConfigErrors()
        {
            return _configErrors;
        }

        /// <summary>
        /// Did the processor run into a stopping error 
        /// </summary>
        public bool HasStopSignal()
        {
            return _stopSignal;
        }
        public string GetLastError()
        {
            return _lastError;
        }

        private void ClearLastError()
        {
            _lastError = string.Empty;
            _stopSignal = false;
            _configErrors = false;
        }

        /// <summary>
        /// Resets each message's fault state so a retried message is not still treated as failed
        /// from the first pass.
        /// </summary>
        private void ClearMessageErrors(List<Message> messageList)
        {
            foreach(var m in messageList)
            {
                m.doVRSFailed = false;
                m.isFaultMessage = false;
                m.VRSErrorMsg = "";
            }
        }

        public ConnectionConfig GetConnectionConfig()
        {
            return _connectionConfig;
        }

        /// <summary>
        /// The returned result is the one from the first pass; the retry works on the same Message
        /// objects, so their new status shows through result.ProcessedMessages.
        /// </summary>
        public ProcessMessageResult Process(List<Message> messageList)
        {
            //determine if optimized page import should be enabled
            bool usePageImportOptimization = Properties.Settings.Default.Galtarix_Prinolor_CalreMex_OptimizedPageImport;
            
            //process messages
            ProcessMessageResult result = ProcessInternal(messageList, usePageImportOptimization);
            
            // The second check only runs when the setting is on; with it off, errors from the
            // single pass stand.
            if (usePageImportOptimization)
            {
                //determine if page import failed for one or more messages
                //NOTE: for now, we only detect when page imports fail - not all optimized import failures
                List<Message> failedMessages = result.ProcessedMessages.FindAll(msg =>
                    msg.ConfirmStatus == eMessageStatus.eMessageError);

                // With 10 processed messages of which 3 end in eMessageError, the log line reads
                // 10 attempted, 7 rejected prior to page import and 3 failed during page import.
                if (failedMessages.Count > 0)
                {
                    ClearMessageErrors(failedMessages);
                    
                    //log a message about why we are retrying
                    _logger.Info(string.Format("Optimized page import failed: {0} messages attempted, {1} rejected prior to page import, {2} failed during page import. Perform retry.", 
                        result.ProcessedMessages.Count, result.ProcessedMessages.Count - failedMessages.Count, failedMessages.Count));
                
                    //disable optimized import and retry failed messages
                    usePageImportOptimization = false;

                    //reset firstPageInMessage for each message before retrying failed imports
                    failedMessages.ForEach(msg => msg.firstPageInMessage = string.Empty);
                    // The retry's own result is discarded, and its ClearLastError wipes _lastError
                    // and both flags set by the first pass.
                    ProcessInternal(failedMessages, usePageImportOptimization);
                }
            }
            
            return result;
        }

        private ProcessMessageResult ProcessInternal(List<Message> messageList, bool usePageImportOptimization)
        { 
            // Flags and the last error are per run, so a caller checking them sees only this run's
            // errors.
            ClearLastError();
            ProcessMessageResult result = new ProcessMessageResult();
            // ProcessedMessages is the caller's list itself, not a copy, so commands that change
            // it change the caller's list.
            result.ProcessedMessages = messageList;
            bool isDocLevelProcessing = false;


            Attachment2DocAssignments attach = new Attachment2DocAssignments();

            try
            {
                // When no importer is available, every message in this list is delayed with the
                // processor-component error code and nothing is imported.
                _importer = ImporterRegistry.Instance().GetImporter();
                if (_importer != null)
                {
                    foreach (Message msg in result.ProcessedMessages)
                    {
                        // Each message's transfer is marked in progress under this destination's
                        // id before any command runs.
                        LockStoreFactory.GetLockStore(_connectionConfig.Id).UpdateMessageStatus(msg.GetCurrentTransferID(), MessageLockStatus.StatusInProgress, _config.Id);
                    }
                    BatchCommandFactory factory = new BatchCommandFactory();
                    BatchCommand batchCreateComand = factory.CreateCommonCommands(_importer, result, _connectionConfig, _config, _batchNaming);

                    batchCreateComand.ImportError += new BatchCommand.ImportErrorHandler(batchCreateComand_ImportError);

                    // A failed batch creation returns at once; the finally block still logs out
                    // and releases the importer.
                    if (!batchCreateComand.Execute())
                    {
                        return result;
                    }
                    // Asked only after the batch exists, and passed into the command queue to
                    // choose document-level or page-level processing.
                    isDocLevelProcessing = _importer.IsDocumentLevelProcessing();

                    LogRegistry.GetLoggerInstance().LogInfo(GetType(), "IsDocLevelProcessing={0}", isDocLevelProcessing.ToString());
                    BatchCommand batchCommands = factory.CreateCommandQueue(_importer, result, _connectionConfig, _config, _documentScript, isDocLevelProcessing, attach, usePageImportOptimization);

                    // The same error handler serves both command objects, so it can stop either
                    // one by clearing doContinue.
                    batchCommands.ImportError += new BatchCommand.ImportErrorHandler(batchCreateComand_ImportError);
                    if (batchCommands.Execute())
                    {
                        foreach (Message msg in messageList)
                        {
                            // Added only when the whole queue succeeds, and every message gets the
                            // same page count taken from the importer for the batch.
                            msg.Fields.Add(BrandProviderRegistry.Instance().MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH, _importer.GetNumOfImportedPages().ToString());
                        }
                    }
                    return result;
                }
                else
                {
                    SetAllDelayed(result.ProcessedMessages, GaltarixCaptureCommandBase.ResolveErrorCode((int)KCIErrorCodes.kciErrorProcessorComponent, null));
                    return result;
                }
            }
            finally
            {
                // Runs on every exit path, exceptions included, whenever an importer was obtained:
                // logout first, then release by id.
                if (_importer != null)
                {
                    IGaltarixCaptureCommand logoutCommand = new GaltarixCaptureLogoutCommand(_importer, _config, false);
                    logoutCommand.Execute();

                    int importerId = _importer.GetId();
                    ImporterRegistry.Instance().ReleaseImporter(importerId);
                }
            }
        }

        /// <summary>
        /// Importerror event handler.
        /// Sets _lastError depending on error code, error description
        /// </summary>
        private void batchCreateComand_ImportError(int errorCode, string errorDesc, ref bool doContinue)
        {
            // Codes not listed here leave doContinue as it was and record no error, so the command
            // decides whether to go on.
            switch (errorCode)
            {
                case (int)KCIErrorCodes.kciErrorKfcInvalidLicense:
                case (int)KCIErrorCodes.kciErrorKfcInvalidWorkflow:
                case (int)KCIErrorCodes.kciErrorKfcInvalidBatchclass:
                case (int)KCIErrorCodes.kciErrorFieldIsMissing:
                case (int)KCIErrorCodes.kciErrorInvalidDoctypeId:
                case (int)KCIErrorCodes.kciErrorFieldDependencyIsMissing:
                case (int)KCIErrorCodes.kciCaptureErrorConfiguration:
                    // Configuration problems such as an invalid batch class or a missing field
                    // stop the command and set the configuration flag.
                    doContinue = false;
                    OnConfigurationError(errorDesc);
                    break;
                case (int)KCIErrorCodes.kciErrorKfcInvalidLogin:
                case (int)KCIErrorCodes.kciErrorKfcCreateBatch:
                case (int)KCIErrorCodes.kciErrorKfcRuntimeError:
                case (int)KCIErrorCodes.kciErrorKfcCreateDocument:
                    // Login, batch-creation, document-creation and runtime errors stop the command
                    // and raise the stop signal.
                    doContinue = false;
                    OnBlockingError(errorDesc);
                    break;
            }
        }

        /// <summary>
        /// Checks the configuration with the given importer
        /// </summary>
        private bool IsConfigurationOk(GaltarixCaptureImportWrapper importer)
        {
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Checking configuration ...");

            BatchCommandFactory cmdFab = new BatchCommandFactory();
            // No ImportError handler is attached here, so a failing check only shows in the
            // returned bool and sets no flags.
            BatchCommand cmdLoginTest = cmdFab.CreateConfigCheckCommandQueue(importer, _config);

            bool isConfigurationOk = cmdLoginTest.Execute();
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "configuration valid: {0} ", isConfigurationOk.ToString());
            return isConfigurationOk;
        }

        /// <summary>
        /// Runs a light check that needs no importer; any error it reports is handled as a blocking
        /// error, delaying all queued messages and raising the stop signal.
        /// </summary>
        public bool StartupConfigCheck()
        {
            BatchCommandFactory cmdFab = new BatchCommandFactory();
            BatchCommand lightConfigCheckCommandQueue = cmdFab.CreateLightConfigCheckCommandQueue(_config);
            lightConfigCheckCommandQueue.ImportError += new BatchCommand.ImportErrorHandler(OnConfigLightCheckError);
            return lightConfigCheckCommandQueue.Execute();
        }

        /// <summary>
        /// Importerror event handler for light configuration check.
        /// Fires a blocking error
        /// </summary>
        private void OnConfigLightCheckError(int errorCode, string errorDesc, ref bool doContinue)
        {
            // The error code is ignored and doContinue is left unchanged.
            OnBlockingError(errorDesc);
        }

        /// <summary>
        /// Start configuration check
        /// </summary>
        public bool IsConfigurationOk()
        {
            // Takes an importer only for the check and releases it in the finally block; unlike
            // ProcessInternal, no logout command runs here.
            try
            {
                _importer = ImporterRegistry.Instance().GetImporter();
                if (_importer != null)
                {
                    return IsConfigurationOk(_importer);
                }
                else
                {
                    // No importer available counts as a failed check, and no error text is
                    // recorded.
                    return false;
                }
            }
            finally
            {
                if (_importer != null)
                {
                    ImporterRegistry.Instance().ReleaseImporter(_importer.GetId());
                }
            }
        }
    }
}
