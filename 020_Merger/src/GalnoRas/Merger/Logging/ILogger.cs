using System;

namespace GalnoRas.Merger.Logging
{
    /// <summary>
    /// Represents a wrapper class for log and tracing
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Traces log to log files
        /// </summary>
        /// <param name="message">Message</param>
        void Trace(string message);

        /// <summary>
        /// Warns about issues to log file
        /// </summary>
        /// <param name="message">Message</param>
        void Warning(string message);

        /// <summary>
        /// Errors exceptions to log file
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        void Error(string message, Exception exception);
    }

}
