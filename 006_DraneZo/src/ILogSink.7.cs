/*
 * Error sink extension that reports text ranges, exceptions, unexpected characters, warnings and
 * information, each tagged with a sender object.
 */
using System;

internal interface ILogSink : IErrorSink
{
    void   ReportRange(object sender, TextPosition start, TextPosition end);
    void   ReportException(object sender, string message, Exception exception);
    void   ReportUnexpectedChar(object sender, char character, string context);
    void   ReportWarning(object sender, string message);
    void   ReportInfo(object sender, string message);
}
