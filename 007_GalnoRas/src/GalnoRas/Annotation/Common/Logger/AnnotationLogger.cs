namespace GalnoRas.Annotation.Common.Logger
{
    using System;

    /// <summary>
    /// Represents a static main logging class.
    /// </summary>
    public static class AnnotationLogger
    {
        /// <summary>
        /// The Logger.
        /// </summary>
        private static ILogger logger;

        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        /// <returns>The logger instance.</returns>
        private static ILogger GetLoggerInstance()
        {
            // Installed lazily on first use. Setting the logger to null makes the next message
            // recreate this default.
            if (logger == null)
            {
                // The default is configured at LoggerLevel.Fatal with "LoggerInfo.txt"; SetLogger
                // replaces it completely.
                SetLogger(new ConsoleLogger(LoggerLevel.Fatal, "LoggerInfo.txt"));
            }

            return logger;
        }

        /// <summary>
        /// Sets a logger.
        /// </summary>
        /// <param name="inputLogger">The input logger.</param>
        public static void SetLogger(ILogger inputLogger)
        {
            // The field is static, so this replaces the logger for every caller in the process;
            // null is accepted and brings back the default on the next message.
            logger = inputLogger;
        }

        /// <summary>
        /// Writes a debug message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Debug(object message)
        {
            // Whether a debug message is written depends on the current logger's level, not on
            // this class.
            GetLoggerInstance().Debug(message);
        }

        /// <summary>
        /// Writes a debug message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void Debug(object message, Exception exception)
        {
            // The exception is passed separately rather than folded into the message text.
            GetLoggerInstance().Debug(message, exception);
        }

        /// <summary>
        /// Writes a debug message.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void DebugFormat(string format, params object[] args)
        {
            // The logger does the formatting, so a format string that does not match args fails
            // there, not here.
            GetLoggerInstance().DebugFormat(format, args);
        }

        /// <summary>
        /// Writes a debug message.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
            // The provider decides culture-specific formatting: 1.5 formats as "1.5" under
            // InvariantCulture and as "1,5" under de-DE.
            GetLoggerInstance().DebugFormat(provider, format, args);
        }

        /// <summary>
        /// Writes a information message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Info(object message)
        {
            GetLoggerInstance().Info(message);
        }

        /// <summary>
        /// Writes the information message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void Info(object message, Exception exception)
        {
            GetLoggerInstance().Info(message, exception);
        }

        /// <summary>
        /// Writes a information message.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void InfoFormat(string format, params object[] args)
        {
            GetLoggerInstance().InfoFormat(format, args);
        }

        /// <summary>
        /// Writes a information message.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
            // As for debug, the provider sets culture-specific formatting of the arguments.
            GetLoggerInstance().InfoFormat(provider, format, args);
        }

        /// <summary>
        /// Writes a warning message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Warn(object message)
        {
            GetLoggerInstance().Warn(message);
        }

        /// <summary>
        /// Writes a warning message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void Warn(object message, Exception exception)
        {
            GetLoggerInstance().Warn(message, exception);
        }

        /// <summary>
        /// Writes a warning message.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void WarnFormat(string format, params object[] args)
        {
            GetLoggerInstance().WarnFormat(format, args);
        }

        /// <summary>
        /// Writes a warning message.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
            GetLoggerInstance().WarnFormat(provider, format, args);
        }

        /// <summary>
        /// Writes an error message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Error(object message)
        {
            GetLoggerInstance().Error(message);
        }

        /// <summary>
        /// Writes an error message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void Error(object message, Exception exception)
        {
            GetLoggerInstance().Error(message, exception);
        }

        /// <summary>
        /// Writes a error message.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void ErrorFormat(string format, params object[] args)
        {
            // Formatting is done by the logger; a mismatched format string fails inside the logger
            // call.
            GetLoggerInstance().ErrorFormat(format, args);
        }

        /// <summary>
        /// Writes a error message.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
            GetLoggerInstance().ErrorFormat(provider, format, args);
        }

        /// <summary>
        /// Writes a fatal error message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void Fatal(object message)
        {
            GetLoggerInstance().Fatal(message);
        }

        /// <summary>
        /// Writes a fatal error message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public static void Fatal(object message, Exception exception)
        {
            GetLoggerInstance().Fatal(message, exception);
        }

        /// <summary>
        /// Writes a fatal error message.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void FatalFormat(string format, params object[] args)
        {
            GetLoggerInstance().FatalFormat(format, args);
        }

        /// <summary>
        /// Writes a fatal error message.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The arguments.</param>
        public static void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
            // With the default logger at Fatal level, this is among the calls configured for its
            // level.
            GetLoggerInstance().FatalFormat(provider, format, args);
        }
    }
}
