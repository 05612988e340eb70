/*
 * Builds two optional per-destination scripts, the custom document script and the ReRoute script,
 * each from a file path held in DestinationConfig. Each public method only adds debug entry and
 * exit tracing around a private worker that does the work. Both workers share the same result
 * convention. An empty path means nothing is configured and gives true with a null script. A
 * missing file, a null result from ScriptFactory, or a thrown exception gives false. A true result
 * alone therefore does not guarantee a script exists.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using System;
using System.IO;

using Galtarix.PRINOLOR.ImportConnector.Config;
namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    internal class DocumentScriptFactory
    {
        private static Logger _logger = Logger.GetLoggerInstance(typeof(DocumentScriptFactory));

        public bool CreateDocumentScript(DestinationConfig config, out IDocumentScript2 script)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "CreateDocumentScript");
            // The result and out value are passed through unchanged, so the exit trace is written
            // on both success and failure.
            bool ret = DoCreateDocumentScript(config, out script);
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "CreateDocumentScript");
            return ret;
        }

        public bool CreateReRouteScript(DestinationConfig config, out IReRouteScript reRouteScp)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "CreateReRouteScript");
            // Mirrors CreateDocumentScript, with ReRoute script creation as the wrapped step.
            bool ret = DoCreateReRouteScript(config, out reRouteScp);
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "CreateReRouteScript");
            return ret;
        }

        private bool DoCreateDocumentScript(DestinationConfig configuration, out IDocumentScript2 script)
        {
            // Cleared up front so that every return path, including the catch block, leaves the
            // out parameter null unless the build succeeds.
            script = null;

            // An unconfigured document script is not an error, so true is returned and the caller
            // must cope with a null script.
            if (string.IsNullOrEmpty(configuration.DocumentScriptPath))
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "No custom document script configuration found ...");

                return true;
            }

            // A configured path that does not exist is treated as a configuration error, unlike an
            // empty path.
            if (!File.Exists(configuration.DocumentScriptPath))
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Cannot initialize document script. File not found {0}", configuration.DocumentScriptPath);
                return false;
            }
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Initializing custom document script for {0}.", configuration.DestinationName);
            // The {0} placeholder is filled by passing the path as a format argument.
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Custom document script path: {0} ", configuration.DocumentScriptPath);

            // Build the document script
            try
            {
                string errorMessage;
                script = ScriptFactory.CreateCustomScript(configuration.DocumentScriptPath, out errorMessage);
                // A null result means the script could not be built, and errorMessage explains
                // why.
                if (script == null)
                {
                    _logger.Error("Error building custom document script. " + errorMessage);
                    return false;
                }

                _logger.Info("Custom document script ready.");
                return true;
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so callers only get false.
                _logger.Error("Error building custom document script.", e);
                return false;
            }
        }

        private bool DoCreateReRouteScript(DestinationConfig configuration, out IReRouteScript reRoutescp)
        {
            // Cleared first for the same reason as the document script, so any failure leaves it
            // null.
            reRoutescp = null;

            // The ReRoute path comes from the config's reRouteScriptPath; empty means no ReRoute
            // script and counts as success.
            if (string.IsNullOrEmpty(configuration.reRouteScriptPath))
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "No ReRoute script configuration found ...");

                return true;
            }

            if (!File.Exists(configuration.reRouteScriptPath))
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Cannot initialize ReRoute script. File not found {0}", configuration.reRouteScriptPath);
                return false;
            }
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Initializing ReRoute script for {0}.", configuration.DestinationName);
            // Like the document script message, this one passes the path as a format argument.
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "ReRoute script path: {0} ", configuration.reRouteScriptPath);

            // Build the ReRoute script
            try
            {
                string errorMessage;
                reRoutescp = ScriptFactory.CreateReRouteScript(configuration.reRouteScriptPath, out errorMessage);
                // As with the document script, ScriptFactory signals failure by returning null and
                // filling errorMessage.
                if (reRoutescp == null)
                {
                    _logger.Error("Error building ReRoute script. " + errorMessage);
                    return false;
                }

                _logger.Info("ReRoute script ready.");
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Error building ReRoute script.", e);
                return false;
            }
        }
    }
}
