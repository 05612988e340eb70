using System;

namespace GalnoRas.Conversion.Logging
{
    /// <summary>
    /// This interface declare methods to log messages
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs messages with trace level
        /// </summary>
        /// <param name="message">Message to be logged</param>
        void Trace(string message);

        /// <summary>
        /// Logs messages with warning level
        /// </summary>
        /// <param name="message">Message to be logged</param>
        void Warning(string message);

        /// <summary>
        /// Logs messages with error level
        /// </summary>
        /// <param name="message">Message to be logged</param>
        /// <param name="exception">Exception to be logged, in case if log level is exception.</param>
        void Error(string message, Exception exception);
    }
}
