/*
 * Logs messages, exceptions or both, and takes trace messages on a separate call.
 */
using System;

internal interface ILogger
{
    void Log(string message);

    void Log(string message, Exception exception);

    void Log(Exception exception);

    void Trace(string message);
}
