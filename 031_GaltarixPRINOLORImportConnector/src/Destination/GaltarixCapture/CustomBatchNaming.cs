/*
 * Produces a batch name by running a script formatter over read-only wrappers of the batch's
 * messages. Any {...} tags left in the returned name are then passed to the importer's
 * TranslateKCValue and replaced with the result. An empty string is returned when there is no
 * formatter or when any step throws. The log text treats that empty string as the cue to use the
 * default name.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Galtarix.PRINOLOR.ImportConnector.Config;
namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture
{
    public class CustomBatchNaming
    {
        private static Logger _logger = Logger.GetLoggerInstance(typeof(CustomBatchNaming));

        /// <summary>
        /// Wrap up the message in read only wrappers and call the batch naming script
        /// Returns name for  the batch
        /// </summary>

        public static string GetBatchName(IBatchNameFormatter formatter, GaltarixCaptureImportWrapper importer, Message[] msg, DestinationConfig config)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(typeof(CustomBatchNaming), "GetBatchName");
            // Without a formatter no custom name is built, and the empty string is returned as in
            // the failure case.
            if (formatter == null)
                return string.Empty;

            try
            {
                // Setup readonly messages to send to the script
                List<ReadonlyMessage> msgList = new List<ReadonlyMessage>();

                // Each message gets its own ReadonlyMessage with the destination config attached,
                // so the script sees the config alongside each message's data. A null msg array
                // throws here and ends up as an empty name.
                foreach (Message m in msg)
                {
                    ReadonlyMessage rom = new ReadonlyMessage(m);
                    rom.DestConfig = config;
                    msgList.Add(rom);
                }

                string name = formatter.GetBatchName(msgList.ToArray());
                LogRegistry.GetLoggerInstance().LogDebug(typeof(CustomBatchNaming), "Batch name = {0}", name);

                // Do we have any Galtarix Capture tags to replace
                Regex r = new Regex("{(.*?)}");
                // The lazy pattern takes the shortest brace-delimited span, braces included. For
                // example, "Batch_{Date}_{Site}" yields the matches "{Date}" and "{Site}" rather
                // than one greedy span from the first "{" to the last "}".
                var matches = r.Matches(name);

                LogRegistry.GetLoggerInstance().LogDebug(typeof(CustomBatchNaming), "Translating KC values");
                // The matches come from the script's original output, so braces that appear in
                // translated values are never scanned again.
                foreach (Match match in matches)
                {
                    string origTagName = match.Value;
                    string newTagName = importer.TranslateKCValue(origTagName);
                    // Replace rewrites every occurrence, so a tag that repeats is fully
                    // substituted at its first match, and later matches of the same tag find
                    // nothing left to replace.
                    name = name.Replace(match.Value, newTagName);
                }
                LogRegistry.GetLoggerInstance().LogDebug(typeof(CustomBatchNaming), "Batch name after translation = {0}", name);
                LogRegistry.GetLoggerInstance().DebugExit(typeof(CustomBatchNaming), "GetBatchName");
                return name;
            }
            catch (Exception e)
            {
                // Exceptions from the script and from translation both land here and give the
                // empty-string result.
                _logger.Error("Error executing batch naming script. Using default name.", e);
                LogRegistry.GetLoggerInstance().DebugExit(typeof(CustomBatchNaming), "GetBatchName");
                return string.Empty;
            }
        }
    }
}
