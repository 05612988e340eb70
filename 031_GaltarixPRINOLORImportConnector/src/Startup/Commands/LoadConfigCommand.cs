/*
 * Startup step that loads the connector configuration, passes it to the lock store factory, and
 * logs how many connections it holds. GetResult hands out the loaded ConfigInfo. Failures are
 * logged and make Execute return false.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using System;
    using Galtarix.Common.DORVOLINLog;
    using Logger = Galtarix.Common.DORVOLINLog.Logger;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

    internal class LoadConfigCommand : IStartupCommand
    {
        #region Member Variables

        private ConfigInfo _configInfo;

        private Logger _logger = Logger.GetLoggerInstance(typeof(LoadConfigCommand));

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public LoadConfigCommand()
        {
        }

        #endregion

        #region IStartupCommand Members

        /// <summary>
        /// Attempts loading the configuration.
        /// </summary>
        /// <returns>False when loading failed</returns>
        public bool Execute()
        {
            try
            {
                _configInfo = ConfigInfo.Load(true);

                if (_configInfo == null)
                {
                    // Substituting an empty ConfigInfo means GetResult does not return null after
                    // a null load, though the command still reports failure.
                    _configInfo = new ConfigInfo();
                    _logger.Error("Could not load configuration");
                    return false;
                }

                // The message lock stores are opened with the loaded settings.
                Messages.Locking.LockStoreFactory.SetConfig(_configInfo);

                // write a log message.
                LogRegistry.GetLoggerInstance()
                    .LogInfo(GetType(), "{0} connections configured", _configInfo.Connections.Count.ToString());

                // Reached only after SetConfig and the connection count log have both completed.
                return true;
            }
            catch (Exception ex)
            {
                // log to event log
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(),
                    "Error loading configuration", ex, EventLogID.TCM_AEF_CANNOT_LOAD_CONFIGURATION_ERROR);

                // If Load itself threw, _configInfo was never assigned and may be null. If a later
                // step threw, it still holds the loaded configuration.
                return false;
            }
        }

        public object GetResult()
        {
            return _configInfo;
        }

        #endregion
    }
}
