/*
 * Error sink with five log levels. Info and warning take a category string, while error, exception
 * and critical take an Exception.
 */
using System;

interface ILogSink : IErrorSink
{
    void LogInfo(object sender, string category, string message);
    void LogWarning(object sender, string category, string message);
    void LogError(object sender, string message, Exception exception);
    void LogException(object sender, string message, Exception exception);
    void LogCritical(object sender, string message, Exception exception);
}
