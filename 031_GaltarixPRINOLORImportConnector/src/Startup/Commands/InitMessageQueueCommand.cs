/*
 * Startup step that builds the in-memory message queue a destination collects documents in, sized
 * by the configured batch size and timeout. When the batch class is processed at document level,
 * the size is forced to 1 with a warning. Any exception is logged and reported as false.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using System;
    using Galtarix.Common.DORVOLINLog;
    using Logger = Galtarix.Common.DORVOLINLog.Logger;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
    using Galtarix.PRINOLOR.ImportConnector.Destination;

    internal class InitMessageQueueCommand : IStartupCommand
    {
        #region Member Variables

        private DestinationConfig _config;
        private IMessageQueue _messageQueue;

        private Logger _logger = Logger.GetLoggerInstance(typeof(InitMessageQueueCommand));

        #endregion

        #region Construction

        public InitMessageQueueCommand(DestinationConfig config)
        {
            _config = config;
        }

        #endregion

        #region IStartupCommand Members

        public bool Execute()
        {
            try
            {
                // Only this local copy is lowered, so _config.BatchSize keeps its configured
                // value. For example, BatchSize 10 with document-level processing creates a queue
                // of size 1, while BatchSize 10 without it stays 10.
                int batchSize = _config.BatchSize;

                // indexing docs as Independent batches only supports flushing right after each addDocuemnt call. 
                // So internal batch size can be only 1
                if (batchSize > 1 && ConfigInfo.IsDocumentLevelProcesing(_config.BatchClass))
                {
                    LogRegistry.GetLoggerInstanceEx().LogWarning(GetType(),
                        "Process documents as independent batches is turned on. With this setting only batch size 1 is supported. Setting batch size to 1.",
                        EventLogID.TCM_AEF_PROC_DOCS_AS_INDEPENDENT_BATCHES_WARNING);
                    batchSize = 1;
                }

                _messageQueue = new MemoryMessageQueue(batchSize,
                    _config.BatchTimeOutSecnods,
                    _config.DestinationName);

                return true;
            }
            catch (Exception ex)
            {
                // An exception from the checks or the queue constructor lands here. _messageQueue
                // is then not assigned and keeps its earlier value, which is null on a first run.
                LogRegistry.GetLoggerInstance()
                    .LogError(GetType(), "{0} - Cannot initialize batch message queue. The destination failed to initialize.", _config.DestinationName, ex);

                return false;
            }
        }

        public object GetResult()
        {
            return _messageQueue;
        }

        #endregion
    }
}
