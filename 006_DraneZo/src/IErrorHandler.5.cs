/*
 * Receives lifecycle and failure callbacks for file and XML work: start, load, save, close,
 * warnings and errors. Each callback passes its sender, and file events also pass the path.
 */
using System;
using System.IO;
using System.Xml;
internal interface IErrorHandler : IAttributeSource {
    /// <summary>
    /// The FileNotFoundException and IOException callbacks let a handler tell those cases apart
    /// without testing a general exception's type.
    /// </summary>
    void OnFileNotFound(object sender, string path, FileNotFoundException exception, ILabelInfo info);
    void OnError(object sender, string path, Exception exception, ILabelInfo info);
    void OnIOError(object sender, string path, IOException exception, ILabelInfo info);
    void OnFault(object sender, Exception exception);
    void OnWriteError(object sender, string path, Exception exception, ILabelInfo info);
    void OnStarted(object sender, ILabelInfo info);
    void OnXmlLoadError(object sender, XmlDocument document, string path, Exception exception);
    void OnXmlLoaded(object sender, XmlDocument document, string path);
    void OnSaveComplete(object sender, string path);
    void OnClosed(object sender);
    void OnWarning(object sender, string message);
}
