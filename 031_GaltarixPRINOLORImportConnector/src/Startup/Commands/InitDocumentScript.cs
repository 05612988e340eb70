/*
 * Startup step that builds the custom document script for one destination and exposes it through
 * GetResult. Execute logs the check, then lets a DocumentScriptFactory create the script.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Startup.Commands
{
    using Galtarix.Common.DORVOLINLog;
    using Logger = Galtarix.Common.DORVOLINLog.Logger;
    using Galtarix.PRINOLOR.ImportConnector.Config;
    using Galtarix.PRINOLOR.ImportConnector.Scripting;
    using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture;
    using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

    internal class InitDocumentScript : IStartupCommand
    {
        #region Member Variables

        private DestinationConfig _config;
        /// <summary>
        /// Filled only by Execute, through the factory's out parameter.
        /// </summary>
        private IDocumentScript2 _scripting;

        private Logger _logger = Logger.GetLoggerInstance(typeof(InitDocumentScript));

        #endregion

        #region Construction

        public InitDocumentScript(DestinationConfig config)
        {
            _config = config;
        }

        #endregion

        #region IStartupCommand Members

        public bool Execute()
        {
            LogRegistry.GetLoggerInstance()
                .LogInfo(GetType(), "Checking custom document script ...");

            DocumentScriptFactory factory = new DocumentScriptFactory();
            // The factory fills _scripting through the out parameter, and its boolean becomes this
            // command's result. GetResult returns null if Execute never ran.
            return factory.CreateDocumentScript(_config, out _scripting);
        }

        public object GetResult()
        {
            return _scripting;
        }

        #endregion
    }
}
