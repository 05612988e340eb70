/*
 * Startup step that creates the message provider for one connection and, for the first instance,
 * checks its license. Execute picks the provider type from the brand registry and stores it before
 * the license check runs, so GetResult returns the provider even when Execute returned false. On a
 * failed check the error is both logged and stored as the registry's last error.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using Galtarix.Common.DORVOLINLog;
    using Logger = Galtarix.Common.DORVOLINLog.Logger;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
    using Galtarix.PRINOLOR.ImportConnector.MessageSource;
    using Galtarix.PRINOLOR.ImportConnector.MessageSource.MC;

    internal class InitMessageProviderCommand : IStartupCommand
    {
        #region Member Variables

        private ConnectionConfig _config;
        private ConfigInfo _configuration;
        private IMessageProvider _provider;
        /// <summary>
        /// Zero marks the first instance, and only that one runs the license check. Only the MC
        /// provider receives the number.
        /// </summary>
        private int instanceNumber;

        private Logger _logger = Logger.GetLoggerInstance(typeof(InitMessageProviderCommand));

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="config"></param>
        /// <param name="instanceNumber"></param>
        public InitMessageProviderCommand(ConfigInfo configuration, ConnectionConfig config, int instanceNumber)
        {
            _configuration = configuration;
            _config = config;
            this.instanceNumber = instanceNumber;
        }

        #endregion

        #region IStartupCommand Members

        public bool Execute()
        {
            if (BrandProviderRegistry.IsPRINOLOR)
                _provider = new TWSMessageProvider(_configuration, _config); // PRINOLOR
            else
                _provider = new MCMessageProvider(_configuration, _config, instanceNumber);   // MC
            
            // now check the license.
            if (instanceNumber == 0 && !_provider.IsLicenseOk())
            {
                LogRegistry.GetLoggerInstanceEx().LogError(GetType(),
                    "Cannot initialize license: {0}.License check failed.",
                    _config.ConnectionName,
                    EventLogID.TCM_AEF_CANNOT_INIT_LICENSE_ERROR);

                // Besides the log entry, the same event id and a short text are stored as the last
                // error on the brand registry instance.
                BrandProviderRegistry.Instance().SetLastError(
                    EventLogID.TCM_AEF_CANNOT_INIT_LICENSE_ERROR,
                    "License check failed");

                return false;
            }

            // Instances other than 0 reach this point whenever the provider constructor returns
            // without throwing.
            LogRegistry.GetLoggerInstance().LogInfo(GetType(),
                "Initialized message provider for {0}", _config.ConnectionName);

            return true;
        }

        public object GetResult()
        {
            return _provider;
        }

        #endregion
    }
}
