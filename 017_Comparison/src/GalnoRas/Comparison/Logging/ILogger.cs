/*
 * Declares three logging calls: Error carries an exception, while Warning and Trace carry only a
 * message.
 */
using System;

namespace GalnoRas.Comparison.Logging
{
    public interface ILogger
    {
        void Error(string message, Exception ex);
        void Warning(string message);
        void Trace(string message);
    }
}
