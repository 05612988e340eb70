/*
 * Event sink for loading and processing. It has separate callbacks for missing files, IO errors,
 * general errors, failures, unhandled exceptions, warnings, XML load success or failure,
 * informational messages and start. Every callback takes the sender first. Five of them also take
 * an IPosition, and the two XML callbacks carry the XmlDocument and the file name.
 */
using System;

internal interface ILoggingHandler : IFieldSink
{
    void OnFileNotFound(object sender, string fileName, System.IO.FileNotFoundException exception, IPosition position);

    void OnError(object sender, string message, Exception exception, IPosition position);

    void OnIOError(object sender, string fileName, System.IO.IOException exception, IPosition position);

    void OnUnhandled(object sender, Exception exception);

    void OnFailure(object sender, string message, Exception exception, IPosition position);

    void OnWarning(object sender, IPosition position);

    void OnXmlLoadFailed(object sender, System.Xml.XmlDocument document, string fileName, Exception exception);

    void OnXmlLoaded(object sender, System.Xml.XmlDocument document, string fileName);

    void OnInfo(object sender, string message);

    void OnStarted(object sender);

    void OnMessage(object sender, string message);
}
