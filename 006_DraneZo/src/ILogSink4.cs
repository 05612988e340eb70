/*
 * Logging sink with five levels; each call takes a source object and a message, plus a string for
 * info and debug or an Exception for the rest.
 */
using System;

internal interface ILogSink4 : qhe
{
    void LogInfo(object p0, string p1, string p2);
    void LogDebug(object p0, string p1, string p2);
    void LogError(object p0, string p1, Exception p2);
    void LogWarning(object p0, string p1, Exception p2);
    void LogFatal(object p0, string p1, Exception p2);
}
