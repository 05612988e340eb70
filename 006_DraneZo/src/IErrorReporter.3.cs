/*
 * An error sink that also receives I/O failures and integer progress reports, each passed together
 * with its sender.
 */
using System.IO;

internal interface IErrorReporter
    : IErrorSink
{
    void OnError(object sender, IOException exception);

    void OnProgress(object sender, int progress);
}
