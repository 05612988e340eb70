/*
 * Logger on top of vsl: info and debug take two strings, while error, warning and fatal take a
 * string and an Exception.
 */
using System;

internal interface ILogger3 : vsl
{
    void LogInfo(object arg0, string arg1, string arg2);

    void LogDebug(object arg0, string arg1, string arg2);

    void LogError(object arg0, string arg1, Exception arg2);

    void LogWarning(object arg0, string arg1, Exception arg2);

    void LogFatal(object arg0, string arg1, Exception arg2);
}
