/*
 * Five severity levels. Debug and info take a string as the third argument, while warning, error
 * and fatal take an Exception.
 */
using System;

interface ILogger : IWriterBase
{
    void LogDebug(object p0, string p1, string p2);
    void LogInfo(object p0, string p1, string p2);
    void LogWarning(object p0, string p1, Exception p2);
    void LogError(object p0, string p1, Exception p2);
    void LogFatal(object p0, string p1, Exception p2);
}
