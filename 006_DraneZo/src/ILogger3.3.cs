/*
 * Logger that takes a sender object with each call and handles errors with exceptions, char-tagged
 * messages, info and warnings.
 */
using System;

internal interface ILogger3
{
    void Log(object p0, yjp p1, yjp p2);
    void LogError(object p0, string p1, Exception p2);
    void LogMessage(object p0, char p1, string p2);
    void LogInfo(object p0, string p1);
    void LogWarning(object p0, string p1);
}
