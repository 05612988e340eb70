/*
 * Startup step that has a DocumentScriptFactory build the re-routing script for one destination
 * and exposes it through GetResult, which returns null until Execute has run.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using Galtarix.Common.DORVOLINLog;
    using Logger = Galtarix.Common.DORVOLINLog.Logger;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
    using Galtarix.PRINOLOR.ImportConnector.Scripting;
    using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture;

    internal class InitReRouteScript : IStartupCommand
    {
        #region Member Variables

        private DestinationConfig _config;
        /// <summary>
        /// Set only by Execute.
        /// </summary>
        private IReRouteScript _reRoutescripting;

        private Logger _logger = Logger.GetLoggerInstance(typeof(InitDocumentScript));

        #endregion

        #region Construction

        public InitReRouteScript(DestinationConfig config)
        {
            _config = config;
        }

        #endregion

        #region IStartupCommand Members

        public bool Execute()
        {
            LogRegistry.GetLoggerInstance()
                .LogInfo(GetType(), "Checking reRouting script ...");

            DocumentScriptFactory factory = new DocumentScriptFactory();
            // Uses the same factory type as the document script step, but CreateReRouteScript
            // fills _reRoutescripting through the out parameter. Its boolean is passed back
            // unchanged as the command's success.
            return factory.CreateReRouteScript(_config, out _reRoutescripting);
        }

        public object GetResult()
        {
            return _reRoutescripting;
        }

        #endregion
    }
}
