/*
 * Callback set for loading, each call taking the sender first. Besides OnStarted and OnCompleted,
 * separate methods report missing files and IO, parse and general load failures with the path and
 * hlc context. Others report XmlDocument success or error, and warnings, messages or unhandled
 * exceptions without a path.
 */
using System;

internal interface ILoadErrorHandler: sji
{
    void OnFileNotFound(object sender, string path, System.IO.FileNotFoundException exception, hlc context);
    void OnLoadError(object sender, string path, System.Exception exception, hlc context);
    void OnIOError(object sender, string path, System.IO.IOException exception, hlc context);
    void OnUnhandledError(object sender, System.Exception exception);
    void OnParseFailed(object sender, string path, System.Exception exception, hlc context);
    void OnCompleted(object sender, hlc context);
    void OnDocumentError(object sender, System.Xml.XmlDocument document, string path, System.Exception exception);
    void OnDocumentLoaded(object sender, System.Xml.XmlDocument document, string path);
    void OnWarning(object sender, string message);
    void OnStarted(object sender);
    void OnMessage(object sender, string message);
}
