/*
 * Writes connector messages to the Windows event log under the brand's service name, as an ILogger
 * whose debug, trace and dump methods do nothing. Plain overloads run string.Format where they
 * take parameters and write at once. Overloads that take an errorCode pass it as the event ID,
 * with FACILITY_ID as the category, and first ask ShouldWriteEventLog. That method keeps a
 * timestamp per code, so each of the three codes seeded in the constructor is written at most once
 * every 30 minutes. The Type argument is ignored by every method here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Logging
{
    /// <summary>
    /// Eventlogger for the connector.
    /// </summary>
    class EventLogLogger : ILogger
    {
        /// <summary>
        /// Passed as the category argument of EventLog.WriteEntry in every errorCode overload;
        /// being a constant, it converts implicitly to the short that parameter takes.
        /// </summary>
        const int FACILITY_ID = 75;

        /// <summary>
        /// Last write time per event ID, only for throttled codes; a code absent from this
        /// dictionary is always allowed through by ShouldWriteEventLog.
        /// </summary>
        IDictionary<int, DateTime> _lastEventLogs = new Dictionary<int, DateTime>();

        /// <summary>
        /// Event source for every entry, read once per instance by the field initializer, which
        /// runs before the constructor body.
        /// </summary>
        string _source = BrandProviderRegistry.Instance().GetServiceName();

        public EventLogLogger()
        {
            // Seeding with DateTime.MinValue makes the first occurrence of each code pass the
            // 30-minute check and be written.
            _lastEventLogs.Add(EventLogID.TCM_AEF_CANNOT_GET_PASSIVE_INPUT_STATUS, DateTime.MinValue);
            _lastEventLogs.Add(EventLogID.TCM_AEF_CANNOT_RESET_PASSIVE_INPUTS_ERROR, DateTime.MinValue);
            _lastEventLogs.Add(EventLogID.TCM_AEF_CANNOT_RETRIEVE_MESSAGE_HEADERS, DateTime.MinValue);
        }
        /// <summary>
        /// Entry and exit traces, debug text and dumps are discarded by this logger.
        /// </summary>
        public void DebugEntry(Type type, string method, string[] param)
        {
        }

        public void DebugEntry(Type type, string method, string param)
        {
        }

        public void DebugEntry(Type type, string method)
        {
        }

        public void DebugExit(Type type, string method, string[] param)
        {
        }

        public void DebugExit(Type type, string method)
        {
        }

        public void LogInfo(Type type, string text)
        {
            EventLog.WriteEntry(_source, text, EventLogEntryType.Information);
        }

        public void LogInfo(Type type, string text, params string[] param)
        {
            // text is a composite format string; a placeholder index beyond param's length, or an
            // unmatched brace, makes string.Format throw FormatException.
            EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Information);
        }

        public void LogInfo(Type type, string text, string param)
        {
            EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Information);
        }

        public void LogDebug(Type type, string text)
        {
        }

        public void LogDebug(Type type, string text, params string[] param)
        {
        }

        public void LogDebug(Type type, string text, string param)
        {
        }

        public void LogError(Type type, string text)
        {
            EventLog.WriteEntry(_source, text, EventLogEntryType.Error);
        }

        public void LogError(Type type, string text, params string[] param)
        {
            EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Error);
        }

        public void LogError(Type type, string text, string param)
        {
            EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Error);
        }

        public void LogError(Type type, string text, Exception ex)
        {
            // The whole exception text from ToString, stack trace included, follows the message
            // after a " :" separator.
            EventLog.WriteEntry(_source, text + " :" + ex.ToString(), EventLogEntryType.Error);
        }

        public void LogError(Type type, string text, string[] param, Exception ex)
        {
            EventLog.WriteEntry(_source, string.Format(text, param) + " :" + ex.ToString(), EventLogEntryType.Error);
        }

        public void LogError(Type type, string text, string param, Exception ex)
        {
            EventLog.WriteEntry(_source, string.Format(text, param) + " :" + ex.ToString(), EventLogEntryType.Error);
        }

        public void LogError(Type type, string text, string param, Exception ex, int errorCode)
        {
            // A throttled code skips the write entirely, and nothing else records the suppressed
            // message.
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, String.Format(text, param) + " :" + ex.ToString(), EventLogEntryType.Error, errorCode, FACILITY_ID);
            }
        }

        public void LogWarning(Type type, string text)
        {
            EventLog.WriteEntry(_source, text, EventLogEntryType.Warning);
        }

        public void LogWarning(Type type, string text, string param)
        {
            EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Warning);
        }

        public void LogError(Type type, string text, Exception ex, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, text + " :" + ex.ToString(), EventLogEntryType.Error, errorCode, FACILITY_ID);
            }
        }

        public void LogError(Type type, string text, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, text, EventLogEntryType.Error, errorCode, FACILITY_ID);
            }
        }

        public void LogError(Type type, string text, string param, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Error, errorCode, FACILITY_ID);
            }
        }

        public void LogWarning(Type type, string text, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, text, EventLogEntryType.Warning, errorCode, FACILITY_ID);
            }
        }

        public void LogWarning(Type type, string text, string param, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Warning, errorCode, FACILITY_ID);
            }
        }

        public void LogInfo(Type type, string text, string param, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, string.Format(text, param), EventLogEntryType.Information, errorCode, FACILITY_ID);
            }
        }

        public void LogInfo(Type type, string text, int errorCode)
        {
            if (ShouldWriteEventLog(errorCode))
            {
                EventLog.WriteEntry(_source, text, EventLogEntryType.Information, errorCode, FACILITY_ID);
            }
        }

        public bool IsDebugEnabled()
        {
            return true;
        }

        public void DumpValues(Type type, IDictionary<string, string> list, string message)
        {
        }

        public void DumpSerializable(Type callerType, object instance, Type instanceType, string message)
        {
        }

        /// <summary>
        /// Returns whether a message with this code may be written now. Example for a seeded code:
        /// the first call at time t passes because MinValue is earlier than t minus 30 minutes, and
        /// stores t. A call at t+20 min finds t not earlier than t-10 min and returns false. A call
        /// at t+31 min passes and stores t+31 min.
        /// </summary>
        private bool ShouldWriteEventLog(int errorCode)
        {
            try
            {
                if (!_lastEventLogs.ContainsKey(errorCode))
                    return true;
                else if (_lastEventLogs[errorCode] < DateTime.Now.AddMinutes(-30))
                {
                    // Only a call that passes updates the timestamp, so suppressed calls do not
                    // extend the quiet period.
                    _lastEventLogs[errorCode] = DateTime.Now;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
            }

            // Any exception in the check falls through to here, so the message is written.
            return true;
        }
    }
}
