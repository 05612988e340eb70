/*
 * Implements ILogger by forwarding every call to the DORVOLINLog logger obtained for the
 * caller-supplied Type, so output is attributed to that type. Entry and exit traces go out at
 * debug level as "->Name() Parameters:..." and "<-Name()...". Overloads with parameters run
 * String.Format first. Overloads with an errorCode append it to the text as "EventID:n" instead of
 * using it as an ID. The dump methods build their output only when debug is enabled for the
 * caller's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Logging
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Looked up on every call rather than stored here; GetLoggerInstance decides whether
        /// instances are reused.
        /// </summary>
        private Galtarix.Common.DORVOLINLog.Logger GetLogger(Type type)
        {
            return Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(type);
        }


        public void DebugEntry(Type type, string method, string[] param)
        {
            // With param {"a","b"} and method "Load", the line reads "->Load() Parameters:a;b"; a
            // null or empty array leaves nothing after "Parameters:".
            GetLogger(type).Debug("->" + method + "() Parameters:" + FormatParamString(param));
        }

        public void DebugEntry(Type type, string method, string param)
        {
            GetLogger(type).Debug("->" + method + "() Parameters:" + param);
        }

        public void DebugEntry(Type type, string method)
        {
            GetLogger(type).Debug("->" + method + "()");
        }

        public void DebugExit(Type type, string method, string[] param)
        {
            GetLogger(type).Debug("<-" + method + "() Parameters:" + FormatParamString(param));
        }

        public void DebugExit(Type type, string method)
        {
            GetLogger(type).Debug("<-" + method + "()");
        }

        public void LogInfo(Type type, string text)
        {
            GetLogger(type).Info(text);
        }

        public void LogInfo(Type type, string text, params string[] param)
        {
            // text is a composite format string; placeholders beyond param's length or unmatched
            // braces raise FormatException before anything is logged.
            GetLogger(type).Info(String.Format(text, param));
        }

        public void LogInfo(Type type, string text, string param)
        {
            GetLogger(type).Info(String.Format(text, param));
        }

        public void LogDebug(Type type, string text)
        {
            GetLogger(type).Debug(text);            
        }

        public void LogDebug(Type type, string text, params string[] param)
        {
            GetLogger(type).Debug(String.Format(text, param));
        }

        public void LogDebug(Type type, string text, string param)
        {
            GetLogger(type).Debug(System.String.Format(text, param));
        }

        public void LogError(Type type, string text)
        {
            GetLogger(type).Error(text);
        }

        public void LogError(Type type, string text, params string[] param)
        {
            GetLogger(type).Error(String.Format(text, param));
        }

        public void LogError(Type type, string text, string param)
        {
            GetLogger(type).Error(String.Format(text, param));
        }

        public void LogError(Type type, string text, Exception ex)
        {
            // The exception is handed to the underlying logger as its own argument rather than
            // joined into the text.
            GetLogger(type).Error(text, ex);
        }

        public void LogError(Type type, string text, string[] param, Exception ex)
        {
            GetLogger(type).Error(String.Format(text, param), ex);
        }

        public void LogError(Type type, string text, string param, Exception ex)
        {
            GetLogger(type).Error(String.Format(text, param), ex);
        }

        public void LogError(Type type, string text, string param, Exception ex, int errorCode)
        {
            // Only this overload separates with " - EventID:"; the other errorCode overloads use "
            // EventID:".
            GetLogger(type).Error(String.Format(text, param) + " - EventID:" +  errorCode , ex);
        }

        public void LogWarning(Type type, string text)
        {
            GetLogger(type).Warn(text);
        }

        public void LogWarning(Type type, string text, string param)
        {
            GetLogger(type).Warn(String.Format(text, param));
        }

        public void LogError(Type type, string text, Exception ex, int errorCode)
        {
            GetLogger(type).Error(text + " EventID:" + errorCode, ex);
        }

        public void LogError(Type type, string text, int errorCode)
        {
            GetLogger(type).Error(text + " EventID:" + errorCode);
        }

        public void LogError(Type type, string text, string param, int errorCode)
        {
            GetLogger(type).Error(String.Format(text, param) + " EventID:" + errorCode);
        }

        public void LogWarning(Type type, string text, int errorCode)
        {
            GetLogger(type).Warn(text + " EventID:" + errorCode);
        }

        public void LogWarning(Type type, string text, string param, int errorCode)
        {
            GetLogger(type).Warn(String.Format(text, param) + " EventID:" + errorCode);
        }

        public void LogInfo(Type type, string text, string param, int errorCode)
        {
            GetLogger(type).Info(String.Format(text, param) + " EventID:" + errorCode);
        }

        public void LogInfo(Type type, string text, int errorCode)
        {
            GetLogger(type).Info(text + " EventID:" + errorCode);
        }

        public bool IsDebugEnabled()
        {
            // Checks the logger for this class's own runtime type, not for a caller's type as
            // DumpValues and DumpSerializable do.
            return GetLogger(this.GetType()).IsDebugEnabled;
        }

        public void DumpValues(Type type, IDictionary<string, string> list, string message)
        {
            // The string is only built when debug output for this type would be kept.
            if(GetLogger(type).IsDebugEnabled)
            {
                // The leading newline puts the pairs below the log prefix; a single pair Host=a
                // gives "\nHost = a\n".
                StringBuilder sb = new StringBuilder("\n");
                foreach (KeyValuePair<string, string> parameter in list)
                {
                    sb.Append(String.Format(@"{0} = {1}" + "\n", parameter.Key, parameter.Value));
                }

                // Written as two separate debug entries: first the message, then the block of
                // pairs.
                LogDebug(type, message);
                LogDebug(type, sb.ToString());
            }
        }

        public void DumpSerializable(Type callerType, object instance, Type instanceType, string message)
        {
            if (GetLogger(callerType).IsDebugEnabled)
            {
                LogDebug(callerType, message);
                // Serializer turns instance into text as instanceType; the result is logged as a
                // separate debug entry after the message.
                Serializer serializer = new Serializer();
                string instanceString = serializer.Serialize(instance, instanceType);
                LogDebug(callerType, instanceString);
            }
        }

        private static string FormatParamString(string[] param)
        {
            // Joins with ";" so {"x","y"} becomes "x;y"; a null or zero-length array becomes an
            // empty string before String.Join is reached.
            return param != null && param.Length != 0 ? String.Join(";", param) : String.Empty;
        }
    }
}
