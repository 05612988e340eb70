/*
 * Builds the optional batch-name formatter for a destination from the script file named in its
 * configuration. The bool result separates "nothing to build" from "configured but failed". An
 * empty path returns true with a null formatter. A missing file, a null result from
 * ScriptFactory.CreateBatchNaming, or any exception returns false. Callers therefore need to check
 * both the return value and whether the formatter is null.
 */
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using System;
using System.IO;

using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.Common.DORVOLINLog;
namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    internal class BatchNamingScriptFactory
    {
        private static Logger _logger = Logger.GetLoggerInstance(typeof(BatchNamingScriptFactory));

        public bool CreateBatchNameFormatter(DestinationConfig config, out IBatchNameFormatter formatter)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "CreateBatchNameFormatter");
            // The out parameter is cleared first so that every early return, and the exception
            // path, hands back null.
            formatter = null;
            if (string.IsNullOrEmpty(config.BatchNameScriptPath))
            {
                LogRegistry.GetLoggerInstance().LogInfo(GetType(), "No custom batch naming script configuration found ...");

                return true;
            }

            if (!File.Exists(config.BatchNameScriptPath))
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "Cannot initialize batch naming script. File not found {0}", config.BatchNameScriptPath);
                return false;
            }
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Initializing custom batch naming script for {0}.", config.DestinationName);
            // The {0} placeholder is filled by passing the path as a format argument.
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Custom batch naming script path: {0} ", config.BatchNameScriptPath);

            // Build the batch naming script
            try
            {
                string errorMessage;
                formatter = ScriptFactory.CreateBatchNaming(config.BatchNameScriptPath, out errorMessage);
                // ScriptFactory reports a build failure by returning null and describing the cause
                // in errorMessage rather than by throwing.
                if (formatter == null)
                {
                    _logger.Error("Error building batch naming script. " + errorMessage);
                    return false;
                }

                _logger.Info("Batch naming ready. ");
                return true;
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller only sees false.
                _logger.Error("Error building batch naming script. ", e);
                return false;
            }
        }
    }
}
