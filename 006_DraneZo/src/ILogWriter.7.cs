/*
 * Logs at five levels, each with a source object and a message; info and warning take a details
 * string, while error, critical and debug take an Exception.
 */
using System;

interface ILogWriter : IBaseWriter {
    void LogInfo(object source, string message, string details);

    void LogWarning(object source, string message, string details);

    void LogError(object source, string message, Exception exception);

    void LogCritical(object source, string message, Exception exception);

    void LogDebug(object source, string message, Exception exception);
}
