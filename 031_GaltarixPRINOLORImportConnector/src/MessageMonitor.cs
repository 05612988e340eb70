/*
 * Polls one connection's message provider for message headers and routes each message to a
 * destination processor. It runs that destination's conversion and re-route scripts, maps fields
 * and puts the message in the processor's per-batch-class queue. Queued messages are imported and
 * confirmed back to the provider in four cases: when a batch class queue expires, when the
 * operating window closes, right after each split submessage, and at shutdown. Run drives
 * everything: each pass checks the stop flags, retries failed confirmations, retries recovery
 * after configuration errors, processes expired queues, and then either delays all queued messages
 * or handles at most one new header. After imports, OnError turns processor errors into the shared
 * stop flags, and later steps of Run act on them; Start initializes the provider and Run finalizes
 * it on exit.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using Galtarix.Common;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.MessageSource;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Startup.Commands;
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;

namespace Galtarix.PRINOLOR.ImportConnector
{
    /// <summary>
	/// This classes is responsible checking the message provider if there are messages
	/// available for processing. The class is also responsible for check if the current
	/// time interval is the operating time for the connection.
	/// The class puts the messages to the batch queue if the message have a content.
	/// When the batch queue has expired the messages are imported 
	/// </summary>
    class MessageMonitor : MonitorBase
    {
        /// <summary>
        /// The list queue holding message waiting for confirm.
        /// </summary>
        private List<Message> _confirmRetryQueue = new List<Message>();

        /// <summary>
        /// The message provider from which the monitor retrieves new messages
        /// from.
        /// </summary>
        private IMessageProvider _messageProvider = null;

        /// <summary>
        /// The message processor pool.
        /// </summary>
        private List<IMessageProcessor> _messageProcessorPool;

        /// <summary>
        /// The configured destinations.
        /// </summary>
        private List<DestinationConfig> _destinations;

        /// <summary>
        /// Values compared with the RemainingMessages setting in Run's shutdown path. PROCESS
        /// imports leftover queued messages and DONOTHING leaves them. Any other value, DELAY
        /// included, marks each leftover delayed and confirms it to the provider.
        /// </summary>
        private const int SETTING_REMAINING_MESSAGES_DELAY = 0;
        private const int SETTING_REMAINING_MESSAGES_PROCESS = 1;
        private const int SETTING_REMAINING_MESSAGES_DONOTHING = 2;

        private int instanceNumber;

        /// <summary>
        /// Set when the last poll returned a header meant for another node. While it is true, Run
        /// skips both its poll-interval sleep and the idle counting, so the next header is fetched
        /// at once. It is cleared when a poll returns no message, and a normal header leaves it
        /// unchanged.
        /// </summary>
        private bool _fetchNextNoWait;

        /// <summary>
        /// Last error text taken from a processor by OnError. Run appends it to the delay reasons
        /// it builds, and ClearProcessorSystemError resets it to empty once recovery succeeds.
        /// </summary>
        private string _lastProcessorSystemError;

        /// <summary>
        /// Loop phase reported through GetCurrentAction. Run also uses the NotInOperatingTime value
        /// to finalize the provider once when the operating window closes and to re-initialize it
        /// when the window reopens.
        /// </summary>
        private CurrentAction _currentAction;

        /// <summary>
        /// Processed, rejected and delayed counters are raised from each message's ConfirmStatus
        /// after confirmation. ConfirmMessages updates all three, and VerifyMessageRetreivalStatus
        /// also updates the delayed one.
        /// </summary>
        private int _numberOfProcessed;

        private int _numberOfRejected;

        private int _numberOfDelayed;

        /// <summary>
        /// Stamped with the current time at the start of every pass of Run's loop. It holds
        /// MaxValue until the first pass.
        /// </summary>
        private DateTime _lastPoll = DateTime.MaxValue;

        /// <summary>
		/// Creation of the message monitor class
		/// </summary>
        public MessageMonitor(ConnectionConfig connection, List<DestinationConfig> destinations
            , IMessageProvider messageProvider
            , List<IMessageProcessor> messageProcessorPool, int instanceNumber)
            : base(Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(MessageMonitor)))
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "MessageMonitor");
            _messageProvider = messageProvider;
            // _connectionConfig is inherited from MonitorBase. Run, FindDestination, QueueMessage
            // and the log messages all read the connection settings from it.
            _connectionConfig = connection;
            _messageProcessorPool = messageProcessorPool;
            this.instanceNumber = instanceNumber;
            _destinations = destinations;
            // A new monitor starts Idle rather than NotInOperatingTime. So Run's first in-window
            // poll does not initialize the provider again after Start has already done so.
            _currentAction = CurrentAction.Idle;
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "MessageMonitor");
        }

        /// <summary>
        /// Reset the last stop signal from the processor
        /// </summary>
        private void ClearProcessorSystemError()
        {
            // Clears the error text and both stop flags so the same pass of Run goes on into
            // normal processing. Run calls this only after RetryRecovery reports success.
            _lastProcessorSystemError = string.Empty;
            _stopSignalWithRetries = false;
            _stopSignal = false;
        }

        /// <summary>
        /// Builds a capture processor for one destination by running four startup commands in a
        /// fixed order: message queue, batch name formatter, document script, re-route script. The
        /// first command that fails logs an error and returns false, with proc left null. Callers
        /// must therefore check the return value before using proc, as CreateProcessorAndAddToPool
        /// does.
        /// </summary>
        private bool CreateProcessor(DestinationConfig destConfig, ConnectionConfig connectorConfig, int destinationId, out IMessageProcessor proc)
        {
            IMessageQueue queue = null;
            IBatchNameFormatter namingScript = null;
            IDocumentScript2 documentScript = null;
            IReRouteScript rerouteScript = null;
            // An out parameter must be assigned on every return path, including each failure
            // return below, so it is set to null first.
            proc = null;

            if (destConfig == null)
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), string.Format("No destination passed {0}", destConfig.DestinationName));
                return false;
            }

            IStartupCommand initMsgQueueCommand = new InitMessageQueueCommand(destConfig);
            // Each command's GetResult is cast to the interface that step needs, and only after
            // Execute has returned true.
            if (initMsgQueueCommand.Execute())
            {
                queue = (IMessageQueue)initMsgQueueCommand.GetResult();
            }
            else
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(),
                    "Cannot initialize destination because a message queue failed to intialize.");
                return false;
            }

            IStartupCommand initNamingScript = new InitBatchNameFormatter(destConfig);
            if (initNamingScript.Execute())
            {
                namingScript = (IBatchNameFormatter)initNamingScript.GetResult();
            }
            else
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(),
                    "Cannot initialize destination because the batch naming script failed to load.");
                return false;
            }

            IStartupCommand initDocumentScript = new InitDocumentScript(destConfig);

            if (initDocumentScript.Execute())
            {
                documentScript = (IDocumentScript2)initDocumentScript.GetResult();
            }
            else
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(),
                    "Cannot initialize destination because the document script failed to load.");
                return false;
            }

            #region EDIToXml

            // With EDI-to-XML enabled, the destination's re-route script path is overwritten with
            // the fixed EDI script file in the script folder under the executable path. The
            // re-route command below then loads that script. The change is written into the
            // DestinationConfig object itself, so the new path stays on that shared config for
            // later reads.
            if (destConfig.EnableEdiToXML)
            {
                String adapterExePathFromReg = AEFImportConnector.GetExecPath();
                String currDir = System.Environment.CurrentDirectory;
                currDir = System.IO.Path.Combine(adapterExePathFromReg, "script", "EDIReRouteScriptFile.cs");
                destConfig.reRouteScriptPath = currDir;
                LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), string.Format("EDI to XML is enabled, using the default edi script path:{0}", currDir));

            }
            #endregion
            IStartupCommand initReRouteScript = new InitReRouteScript(destConfig);

            if (initReRouteScript.Execute())
            {
                rerouteScript = (IReRouteScript)initReRouteScript.GetResult();
            }
            else
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(),
                    "Cannot initialize destination because the ReRoute script failed to load.");
                return false;
            }

            // The processor receives all four startup results. Run later gets the re-route script
            // back from it through GetScript.
            proc = new Destination.GaltarixCapture.GaltarixCaptureMessageProcessor(connectorConfig, destConfig, documentScript, rerouteScript, namingScript, queue);
            return true;
        }

        /// <summary>
        /// Call this method when an error has occurred during the processing of messages.
        /// </summary>
        /// <param name="processor">The message processor which the error occurred at.</param>
        private void OnError(IMessageProcessor processor)
        {
            _lastProcessorSystemError = processor.GetLastError();
            // A stop signal is final. If it comes up during ProcessExpiredQueues, the rest of that
            // pass delays every queued message. At the start of the next pass the loop breaks and
            // goes into shutdown handling.
            _stopSignal = processor.HasStopSignal();

            if (_stopSignal)
            {
                // This branch only logs with the stop-connection event ID and schedules no
                // recovery.
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), "System errors occured during message processing. Stopping connection. {0}", _lastProcessorSystemError, EventLogID.TCM_AEF_SYSTEM_ERROR_STOPPING_CONNECTION_ERROR);
            }
            else if (!_stopSignalWithRetries)
            {
                // This branch runs only when retry mode is not already on, so repeated errors
                // during an outage do not push the recovery time forward. Retry mode follows the
                // processor's HasConfigErrors result. The timestamp makes the first RetryRecovery
                // attempt wait a full interval: an error at 10:00:00 with a 300 second interval
                // gives a first check just after 10:05:00.
                _stopSignalWithRetries = processor.HasConfigErrors();
                _lastRecoveryRetry = DateTime.Now;
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), "System errors occured during message processing. {0}. Stopping retrieval of new messages and scheduling recovery retry at ... " + _lastRecoveryRetry.AddSeconds(_recoveryInterval).ToString(), _lastProcessorSystemError, EventLogID.TCM_AEF_SYSTEM_ERROR_STOPPING_CONNECTION_WITH_RECOVERY_ERROR);
            }
        }

        /// <summary>
        /// Returns the message processor pool.
        /// </summary>
        /// <returns>A list of message processors.</returns>
        public List<IMessageProcessor> GetProcessors()
        {
            // Returns the pool list field itself. CreateProcessorAndAddToPool can add processors
            // to this same list while the monitor runs.
            return _messageProcessorPool;
        }

        /// <summary>
        /// Call this method when an error has occurred during the processing of messages.
        /// </summary>
        /// <returns>true if the error is considered recovered. false if the last check
        /// failed and a retry for system recovery is scheduled</returns>
        private bool RetryRecovery()
        {
            // System recovery interval has not expired yet.
            if (_lastRecoveryRetry.AddSeconds(_recoveryInterval) >= DateTime.Now)
            {
                // Until the interval since the last attempt has passed, nothing is checked and
                // false is returned. Run then sleeps one poll interval and asks again.
                return false;
            }
            // Force refresh is turned off only after a successful check. Every failed attempt
            // leaves it on for the next attempt.
            ACMetadataWrapper.SetForceRefresh(true);
            // The attempt time is recorded before checking, so the next attempt is scheduled one
            // interval from now whatever the outcome.
            _lastRecoveryRetry = DateTime.Now;
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Retrying recovery ....");
            // Starts true and is ANDed with IsConfigurationOk for each processor that still
            // reports configuration errors; other processors are skipped. It ends true only when
            // every such processor now checks out, and Run treats true as recovered. With no
            // processor in error it stays true. Example: two processors in error, one now OK and
            // one not, gives false.
            bool notRecovered = true;

            //check all processors that previously have had errors if they have recovered
            foreach (IMessageProcessor processor in _messageProcessorPool)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Checking processor " + processor.GetConfig().DestinationName);
                if (processor.HasConfigErrors())
                {
                    notRecovered &= processor.IsConfigurationOk();
                }
            }

            if (notRecovered)
            {
                ACMetadataWrapper.SetForceRefresh(false);
                LogRegistry.GetLoggerInstanceEx().LogInfo(GetType(), "Recover from error succeded ....", EventLogID.TCM_AEF_SYSTEM_ERROR_RECOVRY_SUCCESS_INFO);
            }
            else
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(), "Recover from error attempted, but could not recover. Next recovery attempt schedule for " + _lastRecoveryRetry.AddSeconds(_recoveryInterval).ToString(), EventLogID.TCM_AEF_SYSTEM_ERROR_RECOVRY_FAILED_ERROR);
            }

            return notRecovered;
        }

        public string GetLastProcessorSystemError()
        {
            return _lastProcessorSystemError;
        }

        /// <summary>
        /// Delegates to the provider, so it reports provider errors rather than the processor error
        /// text kept in _lastProcessorSystemError.
        /// </summary>
        public string GetLastProviderSystemError()
        {
            return _messageProvider.GetLastSystemError();
        }

        public CurrentAction GetCurrentAction()
        {
            return _currentAction;
        }

        public int GetNumberOfProcessedMessages()
        {
            return _numberOfProcessed;
        }

        public bool StartupOk { get; set; }

        public int GetNumberOfRejectedMessages()
        {
            return _numberOfRejected;
        }

        public int GetNumberOfDelayedMessages()
        {
            return _numberOfDelayed;
        }

        public int GetNumberOfMessagesInQueue()
        {
            // Sums the current message counts of every processor queue in the pool. Run and
            // LogIdle log this total.
            int total = 0;
            foreach (var item in _messageProcessorPool)
            {
                total += item.GetQueue().GetMessageCount();
            }
            return total;
        }

        /// <summary>
        /// Start the message monitor
        /// </summary>
        protected override void Run()
        {
            try
            {
                _logger.Info(string.Format("Starting Connection {0}", _connectionConfig.ConnectionName));
                // _isRunning is set false again at the end of this method, after the shutdown
                // handling below the loop.
                _isRunning = true;
                // Counts passes since the last handled message. LogIdle writes a status summary
                // when it reaches 20 and then resets it, and handling a message resets it to 0.
                int logLoopCount = 0;
                // Time of the last destination lookup. It stays MinValue until a message is
                // routed, which makes LogIdle report "Never".
                DateTime lastMessage = DateTime.MinValue;

                // Each pass does housekeeping first and then handles at most one new message
                // header.
                while (true)
                {
                    _lastPoll = DateTime.Now;
                    logLoopCount++;

                    // End the monitor
                    if( _stopSignal )
                    {
                        // The stop signal is checked before anything else, so a stopped monitor
                        // polls no more. Breaking out leads to the shutdown handling after the
                        // loop.
                        _logger.Info(string.Format("\"{0}\" stop signal = {1}", _connectionConfig.ConnectionName, _stopSignal.ToString()));
                        break;
                    }

                    // Retries confirmations that failed earlier. While the monitor is running, at
                    // most one message is retried per confirm-retry interval.
                    CheckConfirmRetryQueue(false);

                    // In retry mode no headers are polled and no expired queues are processed
                    // until RetryRecovery succeeds. Each attempt that is not yet due or that fails
                    // costs one poll-interval sleep.
                    if (_stopSignalWithRetries)
                    {
                        if (!RetryRecovery())
                        {
                            MySleep(_connectionConfig.PollIntervalSeconds);
                            continue;
                        }
                        else
                        {
                            ClearProcessorSystemError();
                        }
                    }
                    // Expired batch-class queues are imported and confirmed here. An import error
                    // can set the stop flags through OnError during this call, and the checks
                    // right after act on them in the same pass.
                    ProcessExpiredQueues();

                    // Clean up
                    GC.Collect();

                    // While a stop signal or retry mode is active, every queued message is delayed
                    // and confirmed, the queues are emptied, and no new header is fetched in this
                    // pass.
                    if (_stopSignal)
                    {
                        DelayAllMessages(GaltarixCaptureCommandBase.ResolveErrorCode((int)eBreakCodes.SystemError, _lastProcessorSystemError));
                    }
                    else if (_stopSignalWithRetries)
                    {
                        // In retry mode the reason is the recovery-delay code text followed by the
                        // last processor error.
                        DelayAllMessages(GaltarixCaptureCommandBase.ResolveErrorCode((int)eBreakCodes.RecoveryDelay, null) + _lastProcessorSystemError);
                    }
                    else
                    {
                        Message message = null;

                        bool doProcess = true;
                        // doProcess stays true unless an operating time is configured and the
                        // current time falls outside it.
                        CheckOperatingTime(ref doProcess);

                        if (doProcess)
                        {
                            // Coming back into the window after being outside it, the provider is
                            // re-initialized, because it was finalized when the window closed.
                            if (_currentAction == CurrentAction.NotInOperatingTime)
                            {
                                _messageProvider.InitializeProvider();
                            }
                            _currentAction = CurrentAction.Polling;
                            // Null comes back both when nothing is waiting and when fetching the
                            // header threw.
                            message = GetNextMessageHeader();

                            // A header marked for another node is dropped, and the next poll runs
                            // without a sleep. A null header ends the no-wait mode, so the normal
                            // interval sleep applies again.
                            if (message != null && message.ConfirmStatus == eMessageStatus.AVAILABLE_FOR_OTHER_NODE)
                            {
                                _fetchNextNoWait = true;
                                message = null;
                            }
                            else if (message == null)
                            {
                                _fetchNextNoWait = false;
                            }

                            if (message != null)
                            {
                                // The first routing uses the message's recipient data. Content is
                                // then retrieved for that destination's queue before any script
                                // runs, so scripts work on the attachments and fields fetched for
                                // this first destination.
                                IMessageProcessor processor = FindDestination(ref lastMessage, message);
                                message.QueueId = processor.GetQueue().GetQueueID();
                                RetreiveMessageContent(processor, message);

                                #region EDIToXml

                                // This only logs; the EDI re-route script was put in place when
                                // the processor was created.
                                if (processor.GetConfig().EnableEdiToXML)
                                {
                                    _logger.Info(string.Format("EDITOXML enabled for the selected destination:{0}.", processor.GetConfig().DestinationName));
                                }
                                #endregion

                                #region Document Conversion

                                // Document conversion runs only when the destination's re-route
                                // script also implements IDocumentConverterScript. A conversion
                                // that throws is logged, and the message still goes on to
                                // re-routing.
                                IReRouteScript rerouteScriptObject = (IReRouteScript)processor.GetScript(scriptType.RerouteScript);

                                // Execute document conversion feature in scripting.
                                if (rerouteScriptObject != null && typeof(IDocumentConverterScript).IsAssignableFrom(rerouteScriptObject.GetType()))
                                {
                                    ConversionResult conversionResult = new ConversionResult();


                                    IDocumentConverterScript reRouteScript = (IDocumentConverterScript)processor.GetScript(scriptType.RerouteScript);
                                    if (reRouteScript != null)
                                    {
                                        try
                                        {
                                            // The factory builds the converter from the message
                                            // together with the connection's server password, user
                                            // and URL. The script's result replaces the default
                                            // ConversionResult only when the call returns
                                            // normally.
                                            conversionResult = reRouteScript.DocumentConverter(message, DocumentConverterFactory.CreateDocumentConverter(message, _connectionConfig.GetServerPassword().ToStringAndClear(),
                                                                            _connectionConfig.GetServerUser(), _connectionConfig.TwsUrl));
                                        }
                                        catch (Exception objConverter)
                                        {
                                            _logger.Error("DocumentConversion Operation FAILED with the Exception: ", objConverter);
                                        }

                                    }
                                    // Only success is logged. A non-zero code does not stop the
                                    // message.
                                    if (conversionResult.Code == 0)
                                    {
                                        _logger.Info("DocumentConversion() Operation SUCCEEDED");
                                    }
                                }
                                #endregion



                                // After this command has run, the switch below reads
                                // message.ScriptStatus and changedDestinationName.
                                if (processor.GetScript(scriptType.RerouteScript) != null)
                                {
                                    _logger.Info(string.Format("Rerouting script found for destination:{0} executing...", processor.GetConfig().DestinationName));
                                    if (!new ReRouteScriptCommand(message, (IReRouteScript)processor.GetScript(scriptType.RerouteScript), processor.GetConfig()).Execute())
                                    // if the reRouter script fails...
                                    {
                                        //delete all files in tmp folder once reRoute fail 
                                        foreach (Attachment attach in message.BodyAttachments)
                                        {
                                            try
                                            {
                                                // The directory holding each attachment is deleted
                                                // recursively. A failure for one attachment is
                                                // logged, and the loop goes on to the next one.
                                                Directory.Delete(Path.GetDirectoryName(attach.FilePath), true);
                                            }
                                            catch (Exception objConverter)
                                            {
                                                _logger.Error("FAILED to delete Temp files on Reroute Script execution Failure with Exception: ", objConverter);
                                            }
                                        }
                                        // The pass ends here. Mapping, queueing and the
                                        // poll-interval sleep are all skipped, so the next header
                                        // is fetched at once.
                                        _messageProvider.ConfirmMessage(message); // ..we respect the value of this status and confirm the message right away without re-routing it.
                                        continue;
                                    }
                                }

                                // GetNextMessageHeader sets ScriptStatus to MESSAGE_RETREIVED. A
                                // message whose status is not changed before this point takes that
                                // branch.
                                switch (message.ScriptStatus)
                                {
                                    case eMessageScriptCode.DESTINATION_CHANGED:
                                        // A throwaway timestamp keeps this second lookup from
                                        // updating lastMessage. The content fetched for the first
                                        // destination is cleared and fetched again for the new
                                        // one.
                                        DateTime lastMsg = DateTime.MinValue;
                                        processor = FindDestination(ref lastMsg, message);
                                        message.BodyAttachments.Clear();
                                        message.Fields.Clear();
                                        message.QueueId = processor.GetQueue().GetQueueID();
                                        RetreiveMessageContent(processor, message);

                                        break;
                                    case eMessageScriptCode.MESSAGE_DELETED:
                                        DateTime lastExternalMsg = DateTime.MinValue;
                                        // The destination is looked up again, and the message's
                                        // queue ID follows the newly found processor. The message
                                        // then goes through the same verification and queueing
                                        // below as other statuses.
                                        processor = FindDestination(ref lastExternalMsg, message);
                                        if (processor != null)
                                        {
                                            message.QueueId = processor.GetQueue().GetQueueID();
                                        }
                                        break;
                                    case eMessageScriptCode.MESSAGE_SPLIT:
                                        {
                                            // The script's parts are turned into separate messages
                                            // by the provider, and each part is routed, fetched,
                                            // mapped, queued and imported inside this case. The
                                            // original message itself is not queued, because the
                                            // block after the switch skips MESSAGE_SPLIT.
                                            List<XmlDocument> opDocument = new List<XmlDocument>();
                                            List<MsgSubdivision> opMsgSubDivisions = new List<MsgSubdivision>();
                                            List<Message> splitMessages;


                                            rerouteScriptObject = (IReRouteScript)processor.GetScript(scriptType.RerouteScript);
                                            // A ReRoutingScript supplies whole XML documents, and
                                            // a script implementing ISplitMessage supplies
                                            // subdivisions with metadata. Any other script yields
                                            // an empty list of split messages.
                                            if (rerouteScriptObject is ReRoutingScript)
                                            {
                                                _logger.Info(string.Format("Scripts returns Split documents count[{0}]", opDocument.Count));

                                                ((ReRoutingScript)processor.GetScript(scriptType.RerouteScript)).GetXMLDocuments(out opDocument);

                                                // The provider builds new messages from the
                                                // documents and returns them in splitMessages.
                                                _messageProvider.OnConfirmMessageEx(message, opDocument, out splitMessages);
                                                _logger.Info(string.Format("OnConfirmMessageEx returns Split documents count[{0}]", splitMessages.Count));

                                            }
                                            else if (typeof(ISplitMessage).IsAssignableFrom(rerouteScriptObject.GetType()))
                                            {
                                                opMsgSubDivisions = ((ISplitMessage)processor.GetScript(scriptType.RerouteScript)).GetMessageParts();

                                                _logger.Info(string.Format("Scripts returns subdivision count: {0}", opMsgSubDivisions.Count));

                                                // These dumps are written only at debug level,
                                                // because every subdivision and every attachment's
                                                // metadata is serialized to the log.
                                                if (_logger.IsDebugEnabled)
                                                {
                                                    foreach (var subDivision in opMsgSubDivisions)
                                                    {
                                                        LogRegistry.GetLoggerInstance().DumpSerializable(GetType(), subDivision, typeof(MsgSubdivision), "Dumping message subdivision after ISplitMessage script:");
                                                        if (subDivision.MetaInfo != null && subDivision.MetaInfo.Count > 0)
                                                        {
                                                            LogRegistry.GetLoggerInstance().DumpValues(GetType(), subDivision.MetaInfo, "Dumping message values:");
                                                        }
                                                        foreach (var part in subDivision.BinaryParts)
                                                        {
                                                            if (part.MetaInfo != null && part.MetaInfo.Count > 0)
                                                            {
                                                                LogRegistry.GetLoggerInstance().DumpValues(GetType(), part.MetaInfo, string.Format("Dumping attachment {0} values:", part.Filename));
                                                            }
                                                        }
                                                    }
                                                }
                                                _messageProvider.OnConfirmMessageEx(message, opMsgSubDivisions, out splitMessages);
                                                _logger.Info(string.Format("OnConfirmMessageEx returns subdivision count[{0}]", splitMessages.Count));
                                            }
                                            else
                                            {
                                                splitMessages = new List<Message>();
                                            }

                                            // Yields a processor only when the original message
                                            // names a changed destination that exists in
                                            // _destinations; otherwise null.
                                            IMessageProcessor destinationSplitMsg = CheckDestination(processor, message);

                                            foreach (Message submsg in splitMessages)
                                            {
                                                submsg.ScriptStatus = eMessageScriptCode.MESSAGE_SPLIT;
                                                submsg.RecipientService = message.RecipientService; // used for Pass Rejects to Workflow

                                                // With no named destination, the first submessage is
                                                // routed by lookup. The processor it finds is then
                                                // reused for every later submessage, which takes the
                                                // else branch. Example: three parts with the first
                                                // routed to destination A; parts two and three get
                                                // A's Id as well.
                                                if (destinationSplitMsg == null)
                                                {
                                                    destinationSplitMsg = FindDestination(ref lastMessage, submsg);       // profile found or not, this is the currently active destination
                                                }
                                                else
                                                {
                                                    submsg.DestinationId = destinationSplitMsg.GetConfig().Id;
                                                }

                                                submsg.QueueId = destinationSplitMsg.GetQueue().GetQueueID();
                                                RetreiveMessageContent(destinationSplitMsg, submsg);

                                                // For EDI-type destinations, only attachments with
                                                // the "xml" extension stay marked for import.
                                                if (ConfigInfo.IsEDIType(destinationSplitMsg.GetConfig().XmlTypeRootElement))
                                                {
                                                    CleanUpMessage(submsg);
                                                }

                                                // A submessage whose retrieval failed is confirmed
                                                // back and not queued, but ProcessMessages still
                                                // runs for the destination.
                                                if (VerifyMessageRetreivalStatus(destinationSplitMsg, submsg))
                                                {
                                                    PerformFieldMapping(destinationSplitMsg, submsg);
                                                    QueueMessage(destinationSplitMsg, submsg);
                                                }
                                                // This imports every batch class queue of the
                                                // destination right away, so any other messages
                                                // already queued there are imported along with the
                                                // submessage.
                                                ProcessMessages(destinationSplitMsg);
                                            }
                                        }
                                        break;
                                    case eMessageScriptCode.MESSAGE_RETREIVED:
                                        {
                                            // A changed destination name switches to that
                                            // destination's processor, creating and pooling one if
                                            // needed, without fetching the content again. A name
                                            // that matches no destination leaves the current
                                            // processor in place.
                                            if (message.changedDestinationName != String.Empty)
                                            {
                                                _logger.Info(string.Format("Destination changed to {0}, messageID:{1}", message.changedDestinationName, message.MessageId.ToString()));
                                                foreach (DestinationConfig dc in _destinations)
                                                {
                                                    if (dc.DestinationName == message.changedDestinationName)
                                                    {
                                                        _logger.Info(string.Format("Destination {0} found for messageID:{1}", message.changedDestinationName, message.MessageId.ToString()));
                                                        message.DestinationId = dc.Id;
                                                        processor = CreateProcessorAndAddToPool(processor, dc);
                                                        message.QueueId = processor.GetQueue().GetQueueID();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case eMessageScriptCode.MESSAGE_REFETCH:
                                        {
                                            _logger.Info(string.Format("Refetching message :{0}", message.MessageId.ToString()));
                                            // With a matching changed destination, the earlier
                                            // attachments and fields are cleared and the content
                                            // is fetched again for the new processor. With no
                                            // destination change, the content is refetched for the
                                            // current processor. A name that matches no
                                            // destination causes no refetch.
                                            if (message.changedDestinationName != String.Empty) // destination name is not empty when changed.
                                            {
                                                _logger.Info(string.Format("Destination changed to {0}, messageID:{1}", message.changedDestinationName, message.MessageId.ToString()));
                                                foreach (DestinationConfig dc in _destinations)
                                                {
                                                    if (dc.DestinationName == message.changedDestinationName)
                                                    {
                                                        _logger.Info(string.Format("Destination {0} found for messageID:{1}", message.changedDestinationName, message.MessageId.ToString()));
                                                        message.DestinationId = dc.Id;
                                                        message.BodyAttachments.Clear();
                                                        message.Fields.Clear();
                                                        processor = CreateProcessorAndAddToPool(processor, dc);
                                                        message.QueueId = processor.GetQueue().GetQueueID();
                                                        RetreiveMessageContent(processor, message);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                message.QueueId = processor.GetQueue().GetQueueID();
                                                RetreiveMessageContent(processor, message);
                                            }
                                        }
                                        break;
                                    // Nothing is changed here for a rejected message; it goes
                                    // through the same verification and queueing below.
                                    case eMessageScriptCode.REJECT_MESSAGE:
                                        {

                                        }
                                        break;
                                }

                                // Every status except MESSAGE_SPLIT is queued here, unless its
                                // retrieval failed, in which case it is confirmed back instead.
                                // The loop then continues at once without the poll-interval sleep,
                                // so headers are fetched back to back while messages keep
                                // arriving.
                                if (message.ScriptStatus != eMessageScriptCode.MESSAGE_SPLIT)
                                {
                                    if (VerifyMessageRetreivalStatus(processor, message))
                                    {
                                        PerformFieldMapping(processor, message);
                                        QueueMessage(processor, message);
                                    }
                                    // Resetting here means the idle summary counts only
                                    // consecutive passes without a message.
                                    logLoopCount = 0;
                                    continue;
                                }
                            }
                            else
                            {
                                // A poll that found no message counts toward the idle summary,
                                // except in no-wait mode.
                                if (!_fetchNextNoWait)
                                {
                                    // no new messages where found...
                                    LogIdle(20, ref logLoopCount, ref lastMessage);
                                }
                            }
                        }
                        else
                        {
                            // operating time for the connection has ended. Process all messages in queues and wait
                            // for next operating time.
                            foreach (IMessageProcessor processor in _messageProcessorPool)
                            {
                                // Outside the operating window every non-empty queue is imported
                                // immediately instead of waiting for expiry, so nothing stays
                                // queued until the window reopens.
                                if (processor.GetQueue().GetMessageCount() > 0)
                                {
                                    _logger.Info(string.Format("There are unprocessed messages in for destination {0}. Processing ", processor.GetConfig().DestinationName));
                                    ProcessMessages(processor);
                                }
                            }

                            // The provider is finalized once on leaving the window, not on every
                            // pass outside it. The state set next marks it for re-initialization
                            // when the window reopens.
                            if (_currentAction != CurrentAction.NotInOperatingTime)
                            {
                                _messageProvider.FinalizeProvider();
                            }
                            _currentAction = CurrentAction.NotInOperatingTime;
                            LogIdle(20, ref logLoopCount, ref lastMessage);
                        }

                        // The sleep is skipped in no-wait mode, so headers meant for other nodes
                        // are passed over quickly.
                        if (!_fetchNextNoWait)
                        {
                            MySleep(_connectionConfig.PollIntervalSeconds);
                        }
                        GC.Collect();
                        // Write log and wait for the next poll.
                        if (doProcess)
                        {
                            _logger.Debug(string.Format("\"{0}\" Currently queued messages ... {1}", _connectionConfig.ConnectionName, GetNumberOfMessagesInQueue()));
                            _logger.Debug(string.Format("\"{0}\" Waiting for new messages or the queue to expire ... ", _connectionConfig.ConnectionName));
                        }
                    }
                }

                // At shutdown, pending confirmation retries are forced through without waiting for
                // their interval. Queued messages are then handled according to the
                // RemainingMessages setting.
                _currentAction = CurrentAction.Stopping;
                CheckConfirmRetryQueue(true);

                // Check if there is any messages in queue and process these before shutting down
                foreach (IMessageProcessor processor in _messageProcessorPool)
                {
                    if (processor.GetQueue().GetMessageCount() > 0)
                    {
                        // Only processors with queued messages are considered. PROCESS imports
                        // them now, and DONOTHING skips them.
                        if (Properties.Settings.Default.Galtarix_CalreMex_RemainingMessages == SETTING_REMAINING_MESSAGES_PROCESS)
                        { // Process remaining messages
                            _logger.Info(string.Format("Processing remaining messages at destination {0}", processor.GetConfig().DestinationName));
                            ProcessMessages(processor);
                        }
                        else if (Properties.Settings.Default.Galtarix_CalreMex_RemainingMessages != SETTING_REMAINING_MESSAGES_DONOTHING)
                        { // Delay Remaining messages
                            // Each leftover message is marked delayed with the recovery-delay
                            // reason and a Shutdown break code. The whole list is then confirmed
                            // in one call.
                            foreach (Message message in processor.GetQueue().GetMessages())
                            {
                                message.SetDelayed(GaltarixCaptureCommandBase.ResolveErrorCode((int)eBreakCodes.RecoveryDelay, _lastProcessorSystemError), eBreakCodes.Shutdown);
                            }
                            ConfirmMessages(processor.GetQueue().GetMessages());
                        }
                    }
                }

                // Finalize the message provider
                try
                {
                    // A finalization error is logged and swallowed, so the monitor still reaches
                    // the Idle state and clears _isRunning.
                    _messageProvider.FinalizeProvider();
                }
                catch (Exception finalizEx)
                {
                    LogRegistry.GetLoggerInstance().LogError(GetType(), "There was a problem finalizing the message provider", finalizEx);
                }

                _currentAction = CurrentAction.Idle;
                _isRunning = false;
                _logger.Info(string.Format("Stopping Connection {0}", _connectionConfig.ConnectionName));
            }
            catch (Exception ex)
            //if this thread dies, we need to know as soon as anyone notices.
            {
                // Only the exception's message text is logged before it is rethrown. The shutdown
                // steps after the loop are not reached on this path.
                LogRegistry.GetLoggerInstance().LogError(GetType(), ex.Message);
                throw;
            }
        }

        private void CleanUpMessage(Message msg)
        {
            // Sets DoImport to false on each body attachment whose extension is not "xml". The
            // attachments themselves stay on the message.
            foreach (Attachment attach in msg.BodyAttachments)
            {
                if (attach.Extension != "xml")
                {
                    attach.DoImport = false;
                }
            }
        }

        private void DelayAllMessages(string message)
        {
            // Marks every message in every non-empty processor queue delayed with the given reason
            // and a ProcessingError break code, and confirms them. The queue is then reset, so
            // these messages are not imported later.
            foreach (IMessageProcessor processor in _messageProcessorPool)
            {
                if (processor.GetQueue().GetMessages().Count > 0)
                {
                    foreach (Message m in processor.GetQueue().GetMessages())
                    {
                        m.SetDelayed(message, eBreakCodes.ProcessingError);
                    }
                    ConfirmMessages(processor.GetQueue().GetMessages());
                    processor.GetQueue().Reset();
                }
            }
        }

        private IMessageProcessor CreateProcessorAndAddToPool(IMessageProcessor proc, DestinationConfig dest)
        {
            IMessageProcessor messageProcessor = null;
            // Looks for a pooled processor whose config Id equals the destination's Id, so a
            // destination already in the pool is reused rather than created again.
            foreach (IMessageProcessor p in _messageProcessorPool)
            {
                if (dest.Id == p.GetConfig().Id)
                {
                    messageProcessor = p;
                    break;
                }
            }

            if (messageProcessor == null)
            {
                _logger.Info(string.Format("Message Processor not found for the destination {0}.Creating..", dest.DestinationName));
                // The cast requires the calling processor to be an GaltarixCaptureMessageProcessor,
                // because its connection config is reused for the new processor.
                if (CreateProcessor(dest, ((Destination.GaltarixCapture.GaltarixCaptureMessageProcessor)proc).GetConnectionConfig(), dest.Id, out messageProcessor))
                {
                    _messageProcessorPool.Add(messageProcessor);
                }
                else
                {
                    messageProcessor = proc;
                }

            }
            return messageProcessor;
        }

        private void ProcessExpiredQueues()
        {
            // For each processor and batch class whose queue has expired, the queued messages are
            // split into chunks. Each chunk is imported and confirmed in turn, and the batch class
            // queue is then reset. Batch classes that have not expired keep collecting messages.
            foreach (IMessageProcessor processor in _messageProcessorPool)
            {
                foreach (string batchClassName in processor.GetQueue().GetBatchClassNameList())
                {
                    _logger.Info(string.Format("ProcessExpiredQueues Checking BatchClass {0}", batchClassName));
                    try
                    {
                        bool hasExpired = processor.GetQueue().HasExpired(batchClassName);
                        if (hasExpired)
                        {
                            // One expired batch class can lead to several Process calls, one per
                            // chunk. The reset of that batch class happens once, after the last
                            // chunk.
                            foreach (List<Message> chunk in new SplitMessageQueue(processor.GetQueue().GetBatchClassMsgQueue(batchClassName)))
                            {

                                _logger.Info(string.Format("\"{0}\" Is batch queue for batch class {1} expired = {2} ...", processor.GetConfig().DestinationName, batchClassName, hasExpired));
                                _logger.Info(string.Format("\"{0}\" Processing {1} messages for batch class {2} ... ", processor.GetConfig().DestinationName, processor.GetQueue().GetMessageCount(), batchClassName));
                                _currentAction = CurrentAction.Processing;
                                ProcessMessages(processor, chunk);
                            }
                            _logger.Info(string.Format("\"{0}\" Cleaning up queue for batch class {1} ... ", processor.GetConfig().DestinationName, batchClassName));
                            processor.GetQueue().Reset(batchClassName);
                            _logger.Info("Queue cleaned up.");
                        }
                    }
                    finally
                    {
                        // This runs whether or not the expiry check or the processing threw. An
                        // exception still propagates to Run after the collection.
                        GC.Collect();
                    }
                }
            }
        }

        /// <summary>
		/// Logs a idling status if the loops wihtout messages has exceeded a certain number.
		/// </summary>
		/// <param name="LOG_LOOP_COUNT"></param>
		/// <param name="loopCount">The current number of loops</param>
		/// <param name="lastMessage">The the last message was received.</param>
        private void LogIdle(int LOG_LOOP_COUNT, ref int loopCount, ref DateTime lastMessage)
        {
            // Logs only when the count equals the threshold exactly. With a threshold of 20 and
            // one call per idle pass, the summary appears on every 20th idle poll.
            if (loopCount == LOG_LOOP_COUNT)
            {
                // Zero the loop counter to write only the next amount of loops.
                loopCount = 0;
                String msg = "Never";
                // MinValue means no message has been routed since Run started, which is reported
                // as "Never".
                if (lastMessage > DateTime.MinValue)
                {
                    msg = lastMessage.ToString();
                }

                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "After " + LOG_LOOP_COUNT + " polls there are no new messages ... ");

                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Last message arrived: {0}", msg);
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Currently waiting in batch queue: {0}", GetNumberOfMessagesInQueue().ToString());
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Uses operating time: {0}", _connectionConfig.UseOperatingTime.ToString());

                if (_connectionConfig.UseOperatingTime)
                {
                    _logger.Info(string.Format("Using operating time from {0} to {1}", _connectionConfig.OperatingTimeStart.ToString("HH:mm"), _connectionConfig.OperatinTimeEnd.ToString("HH:mm")));
                    _logger.Info(string.Format("Current time {0} ", DateTime.Now.ToString("HH:mm")));
                }
            }
        }


        /// <summary>
		/// Check the destination if there is a profile.
		/// </summary>
        private IMessageProcessor CheckDestination(IMessageProcessor proc, Message message)
        {
            // Null is returned when the message names no changed destination, or when the name
            // matches no configured destination; only the latter is logged as an error. A match
            // goes through CreateProcessorAndAddToPool, so the returned processor may be newly
            // created and pooled.
            IMessageProcessor processor = null;

            if (message.changedDestinationName != null && message.changedDestinationName != String.Empty)
            {
                foreach (DestinationConfig dc in _destinations)
                {
                    if (dc.DestinationName == message.changedDestinationName)
                    {
                        _logger.Info(string.Format("Destination {0} found for messageID:{1}", message.changedDestinationName, message.MessageId.ToString()));
                        processor = CreateProcessorAndAddToPool(proc, dc);
                        break;
                    }
                }
                if (processor == null)
                {
                    _logger.Error(string.Format("Destination {0} not found for messageID:{1}", message.changedDestinationName, message.MessageId.ToString()));
                }
            }
            return processor;
        }

        /// <summary>
        /// Finds the correct destination for a message.
        /// </summary>
        /// <param name="lastMessage">Saves the timestamp when a message was found.</param>
        /// <param name="message">The message in process.</param>
        /// <returns>The found Message Processor</returns>
        private IMessageProcessor FindDestination(ref DateTime lastMessage, Message message)
        {
            // Updating the caller's timestamp here is what feeds "Last message arrived" in
            // LogIdle.
            lastMessage = DateTime.Now;

            _logger.Info("Finding destination ... ");
            // The lookup receives the message's recipient list, address and service, XML root
            // element and namespace, subject, originator and input source, together with the
            // connection config and the processor pool.
            IDestinationLookup lookup = new DestinationLookup(message.RecipientList, message.RecipientAddress, message.RecipientService, message.XmlRootElement, message.XmlNamespace, _connectionConfig, _messageProcessorPool, message.RecipientSubject, message.OriginatorAddress, message.InputSourceName);
            IMessageProcessor processor = lookup.GetDestination();
            // The lookup result is used without a null check, so GetDestination must return a
            // processor. The message is tagged with that destination's Id.
            message.DestinationId = processor.GetConfig().Id;
            _logger.Debug(string.Format("Found destination \"{0}\"", processor.GetConfig().DestinationName));
            return processor;
        }

        /// <summary>
        /// Store a message locally in the message queue for the message processor.
        /// Confirms the message if there are no content.
        /// </summary>
        /// <param name="processor">The current destination message processor..</param>
        /// <param name="message">The message</param>
        private void QueueMessage(IMessageProcessor processor, Message message)
        {
            // The message is queued under its BatchClassName. In Run, PerformFieldMapping runs
            // first, so the batch class has already been filled from the message or from the
            // destination.
            processor.GetQueue().QueueMessage(message);

            _logger.Info(string.Format("\"{0}\" Queuing message for batch class {1} ... currently queued for destination: {2} for this batch class: {3}",
                processor.GetConfig().DestinationName,
                message.BatchClassName,
                processor.GetQueue().GetMessageCount(),                                                                                      // Messages in this queue
                processor.GetQueue().GetBatchClassMsgQueue(message.BatchClassName).Count));         // Messages in this queue for this batch class

            #region Message Locking. Updates the Lock status as Queued.

            // The lock store for this connection moves the lock record of the message's current
            // transfer to QUEUED_FOR_IMPORT. This happens after the message is in the queue.
            ILockStore lkStore = LockStoreFactory.GetLockStore(_connectionConfig.Id);
            lkStore.UpdateMessageStatus(message.GetCurrentTransferID(), MessageLockStatus.QUEUED_FOR_IMPORT);

            #endregion
        }

        /// <summary>
        /// Retreive a message header from the message provider.
        /// </summary>
        /// <returns>True if a new message is retreived.</returns>
        private Message GetNextMessageHeader()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "GetNextMessageHeader");
            Message message = null;

            try
            {
                // Exceptions from the provider are logged and turned into a null result, so Run
                // treats a failed fetch like an empty poll.
                message = _messageProvider.GetNextMessageHeader();
                if (message != null)
                {
                    // The status given to a fresh header. The switch in Run takes the
                    // MESSAGE_RETREIVED branch unless the status is changed before it.
                    message.ScriptStatus = eMessageScriptCode.MESSAGE_RETREIVED;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("{0}: Failed to retreive message header from MC.", _connectionConfig.ConnectionName), ex);
            }

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "GetNextMessageHeader");
            return message;
        }

        /// <summary>
        /// Check if the connection has an operating time. If there are no pending
        /// messages in the batch queue the current connection will lay idle until
        /// the operating time starts
        /// </summary>
		/// <param name="doProcess">True value is returned if the connection has not operating time</param>
        private void CheckOperatingTime(ref bool doProcess)
        {
            // Without an operating time configured, doProcess is left as the caller passed it; Run
            // passes true.
            if (_connectionConfig.UseOperatingTime)
            {
                doProcess = IsOperatingTime();
                if (doProcess)
                {
                    _logger.Debug("Withing operating time ... ");
                    return;
                }
                else
                {
                    _logger.Debug("Not in operating time interval ... ");
                }
            }
        }

        /// <summary>
		/// Start importing all the messages in the batch queue into Galtarix Capture.
		/// </summary>
		/// <param name="processor">The current destination message processor..</param>
        private void ProcessMessages(IMessageProcessor processor)
        {
            // Imports and confirms every batch class queue of the processor regardless of expiry.
            // It is used when the operating window closes, at shutdown and after each split
            // submessage.
            foreach (String batchClassName in processor.GetQueue().GetBatchClassNameList())
            {
                try
                {
                    List<Message> queueItem = processor.GetQueue().GetBatchClassMsgQueue(batchClassName);
                    ImportMessages(processor, queueItem);
                    ConfirmMessages(queueItem);
                }
                finally
                {
                    // The batch class queue is reset even if import or confirmation throws, so
                    // these messages are not imported a second time.
                    processor.GetQueue().Reset(batchClassName);
                    GC.Collect();
                }
            }
            // Checked once, after all batch classes. An error raised by an earlier batch class
            // therefore does not stop the later ones in this call.
            if (processor.HasStopSignal() || processor.HasConfigErrors())
            {              // problems found during batch build, cease all operation ... 
                OnError(processor);
            }
        }

        /// <summary>
	    /// Start importing all the messages in the batch queue into Galtarix Capture.
	    /// </summary>
	    /// <param name="processor">The current destination message processor..</param>
        /// <param name="bcMsgQueue">The messages to be processed</param>
        private void ProcessMessages(IMessageProcessor processor, List<Message> bcMsgQueue)
        {
            // Unlike the overload above, this does not reset the queue; ProcessExpiredQueues
            // resets the batch class after its last chunk.
            ImportMessages(processor, bcMsgQueue);
            ConfirmMessages(bcMsgQueue);
            if (processor.HasStopSignal() || processor.HasConfigErrors())
            {              // problems found during batch build, cease all operation ... 
                OnError(processor);
            }
        }

        /// <summary>
		/// Notifies the message provider of that the processing of the messages
		/// where sucessfull.
		/// </summary>
		/// <param name="messages">The messages to confirm</param>
        private void ConfirmMessages(List<Message> messages)
        {
            _logger.Debug(string.Format("\"{0}\" Confirming messages ... ", _connectionConfig.ConnectionName));
            try
            {
                // One provider call confirms the whole list. Each message's ConfirmStatus after
                // the call is then tallied.
                _messageProvider.ConfirmMessages(messages);

                foreach (Message message in messages)
                {
                    // DONT_HANDLE_MESSAGE counts as processed. A message with any other uncounted
                    // status goes to the confirm retry queue only if RetryConfirm is set;
                    // otherwise it is neither counted nor retried.
                    if (message.ConfirmStatus == eMessageStatus.DONT_HANDLE_MESSAGE || message.ConfirmStatus == eMessageStatus.MESSAGE_PROCESSED)
                    {
                        _numberOfProcessed++;
                    }
                    else if (message.ConfirmStatus == eMessageStatus.REJECTED)
                    {
                        _numberOfRejected++;
                    }
                    else if (message.ConfirmStatus == eMessageStatus.DELAYED)
                    {
                        _numberOfDelayed++;
                    }
                    else if (message.RetryConfirm)
                    {
                        Add2ConfirmRetryQueue(message);
                    }
                }
            }
            catch (Exception ex)
            {
                // If the provider call throws, nothing is counted and no message is queued for
                // retry.
                _logger.Error(string.Format("\"{0}\" Failed to confirm messages ", _connectionConfig.ConnectionName), ex);
            }
        }

        /// <summary>
        /// Retries queued confirmations one message at a time, starting from the end of the list.
        /// Without forceProcess, a message is retried only after the confirm-retry interval has
        /// passed since the last retry, and each retry resets that time, so at most one message
        /// goes per pass. With forceProcess every queued message is retried.
        /// </summary>
        private void CheckConfirmRetryQueue(bool forceProcess)
        {
            List<Message> messages = new List<Message>();

            for (int i = _confirmRetryQueue.Count - 1; i >= 0; i--)
            {
                Message m = _confirmRetryQueue[i];
                if (forceProcess || _lastConfirmRetry.AddSeconds(_confirmRetryInterval) <= DateTime.Now)
                {
                    messages.Clear();
                    messages.Add(m);
                    // A message re-added by ConfirmMessages lands at the end of the list, beyond
                    // the current index, so it is not retried again in the same pass.
                    _confirmRetryQueue.Remove(m);
                    // The count drops before confirming. With MaxConfirmRetries 3, a message that
                    // always fails is retried at counts 2, 1 and 0, and is discarded after the
                    // failure at 0.
                    m.MaxConfirmRetries--;
                    ConfirmMessages(messages);
                    _lastConfirmRetry = DateTime.Now;
                }
            }
        }

        private void Add2ConfirmRetryQueue(Message m)
        {
            // A message is queued only while it has retries left. At zero the confirmation is
            // dropped with an info log.
            if (m.MaxConfirmRetries > 0)
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Adding message ID={0} FileName={1} to confirmation retry queue", m.MessageId, m.MessageFileName);
                _confirmRetryQueue.Add(m);
            }
            else
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "The maximun number of confirm retries for message ID={0} FileName={1} has been reached. The confirmation will be discarded.", m.MessageId, m.MessageFileName);
            }
        }

        /// <summary>
		/// Import the messages into Galtarix Capture. The message can be split
		/// or merged into multiple batches.
		/// 
		/// Notes: When the message can't be split or merged the message handling can vary.
		/// An error could be thrown, the message could silently be put back to the MC server
		/// or it could create a batch faulty batch in Galtarix Capture.
		/// </summary>
		/// <param name="processor">The current destination message processor..</param>
        /// <param name="bcMsgQueue">The messages to be processed</param>
        private void ImportMessages(IMessageProcessor processor, List<Message> bcMsgQueue)
        {
            try
            {
                // An empty list is never passed to the processor. Exceptions are logged and
                // swallowed, so the caller still confirms the list and checks the processor's
                // error state.
                if (bcMsgQueue.Count > 0)
                {
                    processor.Process(bcMsgQueue);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("\"{0}\" Failed to import messages into Galtarix Capture", _connectionConfig.ConnectionName), ex);
            }
        }

        /// <summary>
		/// Verify if the retreival from the Message Console was a success. If not
        /// the message is removed from the processors message queue.
		/// </summary>
        private bool VerifyMessageRetreivalStatus(IMessageProcessor processor, Message message)
		{
			// Returns true only for messages whose retrieval did not fail, and the caller then
			// maps and queues them. A failed retrieval is confirmed to the provider at once and
			// never queued.
			bool success = false;
			try
			{
				IMessageQueue queue = processor.GetQueue();
                if (message.ConfirmStatus == eMessageStatus.RETREIVE_MSG_FAILED)
				{	// Something went wrong getting the message
					_logger.Error("Cannot process message because the retreival from server failed. Deleting from batch queue");
					LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Sending confirm status {0} to server for message ID={1}, MessageFileName={2}",
						message.ConfirmStatus.ToString(), 
						message.MessageId, 
						message.MessageFileName);
					_messageProvider.ConfirmMessage(message);
                    // If the message is DELAYED after the confirm it is counted. Otherwise it goes
                    // to the confirm retry queue, subject to its remaining retries.
                    if(message.ConfirmStatus == eMessageStatus.DELAYED)
                    {
                        _numberOfDelayed++;
                    }
                    else
                    {
                        Add2ConfirmRetryQueue(message);
                    }
				}
				else
				{	// the message is good
					success = true;
				}
			}
			catch (Exception ex)
			{
				// An exception leaves success false, so the message is not queued.
				_logger.Error("An error occured while checking message retreival status", ex);
			}
			return success;
		}

        private void PerformFieldMapping(IMessageProcessor processor, Message message)
        {
            // Fills the message's fields, batch class and batch priority from the destination
            // config before the message is queued.
            DestinationConfig destConfig = processor.GetConfig();

            // XML mapping and rendering run when a mapping mode is set, when XML rendering is on,
            // or both.
            if (destConfig.XmlMappingMode != eXmlMappingMode.None || destConfig.XmlRendering)
            {
                IGaltarixCaptureCommand mapAndRenderCommand = new MapFields2XmlCommand(destConfig, message);
                mapAndRenderCommand.Execute();
            }

            if (destConfig.XmlMappingMode == eXmlMappingMode.None)
            {
                // Batch fields mapping is only done when NO_MAPPING is being used. This supports
                // "old profile mode" where the Web (Job profile) is used and mapping is solely
                // done in Capture Release.
                IGaltarixCaptureCommand mapFieldsCommand = new MapBatchFieldsCommand(destConfig, message);
                mapFieldsCommand.Execute();
                // In this mode the destination's batch class always replaces whatever the message
                // carried. Priority is taken from the destination only when none was set.
                message.BatchClassName = destConfig.BatchClass;
                if (message.IsBatchPrioritySet() == false)
                {
                    message.BatchPriority = destConfig.BatchPriority;
                }

            }

            // These fallbacks apply in every mode. An empty batch class becomes the destination's,
            // and an unset priority still at -1 becomes the destination's. Example: unset priority
            // 5 stays 5, while unset priority -1 with destination priority 3 becomes 3.
            message.BatchClassName = (string.IsNullOrEmpty(message.BatchClassName)) ? destConfig.BatchClass : message.BatchClassName;
            if (message.IsBatchPrioritySet() == false)
            {
                message.BatchPriority = (message.BatchPriority == -1) ? destConfig.BatchPriority : message.BatchPriority;
            }

        }

        /// <summary>
        /// Overrides the original message status as written by the scripts (or not)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="status"></param>
        /// <param name="description"></param>
        protected void SetMessageStatus(Message message, eMessageStatus status, string description)
		{
			message.SetMessageStatus(status, description);
		}

		/// <summary>
		/// Method is responsible for creating the content of any eventual attachments.
		/// </summary>
        private void RetreiveMessageContent(IMessageProcessor processor, Message msg)
		{
			try
			{
                // The provider fills the message content for the given processor. Errors are
                // logged and swallowed, so the message continues through Run with whatever content
                // was filled.
                _messageProvider.RetreiveMessage(msg, processor);
			}
			catch (Exception ex)
			{
				_logger.Error(string.Format("\"{0}\" Failed to retrieve message content ", _connectionConfig.ConnectionName), ex);
			}
		}

		/// <summary>
		/// Check if the operating time for the connection has started.
		/// If the current time is between the start and end time of the
		/// operating time this method will return true.
		/// 
		/// Can handle time intervals like
		/// 00:00->12:00
		/// 12:00->24.00
		/// 12:00->14:00
		/// 19:00->4:00
		/// 
		/// The method is not setting the current date and does not validate 
		/// the correctness of the operating time. If the starting time is 
		/// after the ending time this method will return true.
		/// </summary>
		/// <returns>true if the operating time is between the starting time and
		/// the ending time</returns>
        private bool IsOperatingTime()
        {
            bool ret = false;
            DateTime now = DateTime.Now;
            _logger.Debug(string.Format("Using operating time from {0} to {1}", _connectionConfig.OperatingTimeStart.ToString("HH:mm"), _connectionConfig.OperatinTimeEnd.ToString("HH:mm")));
            _logger.Debug(string.Format("Current time {0} ", now.ToString("HH:mm")));

            // Only the time of day is compared, so the dates in the configured start and end do
            // not matter. The normal test includes both ends: with start 12:00 and end 14:00,
            // 13:00 gives true and 15:00 gives false.
            if (now.TimeOfDay >= _connectionConfig.OperatingTimeStart.TimeOfDay && now.TimeOfDay <= _connectionConfig.OperatinTimeEnd.TimeOfDay)
            {
                ret = true;
            }

            // 19:00 -> 04:00
            if (_connectionConfig.OperatingTimeStart.TimeOfDay > _connectionConfig.OperatinTimeEnd.TimeOfDay)
            {
                // Not in 
                if (now.TimeOfDay >= _connectionConfig.OperatinTimeEnd.TimeOfDay && now.TimeOfDay <= _connectionConfig.OperatingTimeStart.TimeOfDay)
                {
                    // When start is later than end, the window crosses midnight and the first
                    // result is replaced: times from end to start, both included, are outside.
                    // Example with start 19:00 and end 04:00: 22:00 gives true and 10:00 gives
                    // false. Exactly 04:00 or exactly 19:00 also gives false.
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            _logger.Info(string.Format("In operating time .... {0}", ret.ToString()));
            return ret;
        }

		/// <summary>
		/// Initializes the message provider and starts the monitor.
		/// </summary>
		public override void Start()
		{
            // The provider is initialized here, before base.Start. The monitor begins Idle, so Run
            // does not initialize it a second time on its first pass.
            _messageProvider.InitializeProvider();
			base.Start();
		}


    }
}
