/*
 * Buffer sink that receives error and status callbacks: file, load, IO, parse, range and XML
 * failures, warnings, cancellation and messages.
 */
using System;
internal interface IErrorHandler : IBufferSink
{
/// <summary>
/// Path-based callbacks carry the failing path, the exception and an IRange.
/// </summary>
void OnFileNotFound(object sender, string path, System.IO.FileNotFoundException error, IRange range);
void OnLoadError(object sender, string path, System.Exception error, IRange range);
void OnIOError(object sender, string path, System.IO.IOException error, IRange range);
void OnError(object sender, System.Exception error);
void OnParseError(object sender, string path, System.Exception error, IRange range);
void OnRangeError(object sender, IRange range);
/// <summary>
/// XML callbacks pass the XmlDocument involved instead of a range.
/// </summary>
void OnXmlError(object sender, System.Xml.XmlDocument document, string path, System.Exception error);
void OnXmlWarning(object sender, System.Xml.XmlDocument document, string path);
void OnWarning(object sender, string message);
void OnCancelled(object sender);
void OnMessage(object sender, string message);
}
