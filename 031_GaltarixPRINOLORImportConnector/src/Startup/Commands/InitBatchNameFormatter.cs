/*
 * Startup step that has a BatchNamingScriptFactory build a batch name formatter from the
 * destination settings and hands it out through GetResult. Execute must run first, because until
 * then GetResult returns null. Execute passes on the factory's success flag unchanged.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using Galtarix.Common.DORVOLINLog;
    using Logger = Galtarix.Common.DORVOLINLog.Logger;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
    using Galtarix.PRINOLOR.ImportConnector.Scripting;
    using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture;

    internal class InitBatchNameFormatter : IStartupCommand
    {
        #region Member Variables

        private DestinationConfig _config;
        private IBatchNameFormatter _batchNaming;
        private Logger _logger = Logger.GetLoggerInstance(typeof(InitBatchNameFormatter));

        #endregion

        #region Construction

        public InitBatchNameFormatter(DestinationConfig config)
        {
            _config = config;
        }

        #endregion

        #region IStartupCommand Members

        public bool Execute()
        {
            BatchNamingScriptFactory batchNamingScriptFactory = new BatchNamingScriptFactory();
            bool rv = batchNamingScriptFactory.CreateBatchNameFormatter(_config, out _batchNaming);
            // This log line runs after the factory call, so it is written whether or not the
            // formatter was created.
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Checking batch naming script ...");

            return rv;
        }

        public object GetResult()
        {
            return _batchNaming;
        }

        #endregion
    }
}
