/*
 * Startup step that asks the queue address registry to look up recipient store addresses for a
 * connection's queues, then checks what was loaded. It produces no object, so GetResult is always
 * null and the outcome is only the boolean from Execute.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using System;
    using System.Collections;

    using Galtarix.PRINOLOR.ImportConnector.MessageSource.MC;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    
    internal class LoadAddressesForQueuesCommand : IStartupCommand
    {
        ConnectionConfig _connectorConfig;

        public LoadAddressesForQueuesCommand(ConnectionConfig connectorConfig)
        {
            _connectorConfig = connectorConfig;
        }

        #region IStartupCommand Members

        public bool Execute()
        {
            return LoadAddressesForQueues(_connectorConfig);
        }

        public Object GetResult()
        {
            return null;
        }

        #endregion
        #region Methods

        private bool LoadAddressesForQueues(ConnectionConfig connectorConfig)
        {
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Looking up Recipient Store addresses for queues ...");

            PRINOLORQueueAdressesRegistry.LookupAddressesForQueues(connectorConfig);

            // The registry returns a table keyed by queue name whose values are cast to Hashtable
            // below, so a value of another type would throw InvalidCastException.
            Hashtable queueAddrList = PRINOLORQueueAdressesRegistry.GetConnection(connectorConfig.ConnectionName);
            if (queueAddrList != null && queueAddrList.Count > 0)
            {
                foreach (string key in queueAddrList.Keys)
                {
                    if (((Hashtable)queueAddrList[key]).Count == 0)
                    {
                        LogRegistry.GetLoggerInstance().LogInfo(this.GetType(),
                            "Could not load Recipient Store addresses for queue. The connection cannot be started ...PRINOLOR QueueName={0}", key);
                        // The loop stops at the first queue with an empty address table, logs it
                        // at info level and still returns true. False comes only from a missing or
                        // empty outer table.
                        return true;
                    }
                }

                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Recipient Store addresses for queues ready ...");
            }
            else
            {
                LogRegistry.GetLoggerInstanceEx().LogError(this.GetType(), "Error loading Recipient Store addresses for configured queues. Please check your configuration. The connection cannot be started ...");
                return false;
            }
            return true;
        }
        #endregion
    }
}
