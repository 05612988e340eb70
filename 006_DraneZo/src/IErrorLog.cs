/*
 * Logs plain messages, exceptions or both, and warnings given as message text.
 */
using System;

internal interface IErrorLog
{
    void Log(string message);
    void Log(string message, Exception exception);
    void Log(Exception exception);
    void LogWarning(string message);
}
