/*
 * Log sink built on ILogBase. Each method takes a leading object, then an eov pair, an error
 * message with an Exception, a char with text, or a plain message or warning.
 */
using System;

internal interface ILogSink : ILogBase
{
    void LogPair(object p0, eov p1, eov p2);
    void LogError(object p0, string p1, Exception p2);
    void LogChar(object p0, char p1, string p2);
    void LogMessage(object p0, string p1);
    void LogWarning(object p0, string p1);
}
