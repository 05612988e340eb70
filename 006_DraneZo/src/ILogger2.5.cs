/*
 * Logs events between two LogMarker values, errors with exceptions, single characters with a
 * message, plain messages and warnings, each tied to a source object.
 */
using System;

internal interface ILogger2
{
    void LogEvent(object source, LogMarker start, LogMarker end);
    void LogError(object source, string message, Exception exception);
    void LogChar(object source, char value, string message);
    void LogMessage(object source, string message);
    void LogWarning(object source, string message);
}
