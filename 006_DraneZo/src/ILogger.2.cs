/*
 * Records errors from a message, an exception or both, and warnings from a message.
 */
using System;

interface ILogger
{

    void LogError(String message);

    void LogError(String message, Exception exception);

    void LogError(Exception exception);

    void LogWarning(String message);
}
