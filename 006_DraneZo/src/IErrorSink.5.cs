/*
 * Log sink that also receives IOException errors and integer progress values, each with its
 * sender.
 */
using System.IO;

internal interface IErrorSink : ILogSink
{
    void OnIOError(object sender, IOException error);
    void OnProgress(object sender, int value);
}
