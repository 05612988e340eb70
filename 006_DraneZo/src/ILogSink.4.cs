/*
 * Log target that takes a source object with two value arguments, errors with exceptions, messages
 * with a separator character, warnings, or info messages.
 */
using System;

internal interface ILogSink
{
    void LogValues(object source, LogArgument first, LogArgument second);
    void LogError(object source, string message, Exception exception);
    void LogSeparated(object source, char separator, string message);
    void LogWarning(object source, string message);
    void LogInfo(object source, string message);
}
