/*
 * Event sink that adds reporting of IOException errors and integer progress updates.
 */
using System.IO;

internal interface IIoEventSink : IEventSink
{
    void OnError(object sender, IOException error);
    void UpdateProgress(object sender, int progress);
}
