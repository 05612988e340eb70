using System;

namespace GalnoRas.Conversion.Logging
{
    /// <summary>
    /// Represents console logger.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Logging.ILogger" />
    public sealed class ConsoleLogger : ILogger
    {
        /// <summary>
        /// Logs the trace message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Trace(string message)
        {
            Console.WriteLine("[RAW] " + message);
        }

        /// <summary>
        /// Logs the warning message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Warning(string message)
        {
            Console.WriteLine("[WARN] " + message);
        }

        /// <summary>
        /// Logs the error message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public void Error(string message, Exception exception)
        {
            Console.WriteLine(string.Format("[ERROR] {0} Exception Details (if available): \r \n{1}", message, exception));
        }
    }
}
