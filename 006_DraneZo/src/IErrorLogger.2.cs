/*
 * Declares logging calls that each take the reporting object first. There are variants for
 * general, file-not-found and I/O exceptions, warnings, plain messages, info text, whole objects
 * and XML documents. Most of the calls that take an exception or a warning also carry an
 * IImageInfo.
 */
using System;
using System.IO;
using System.Xml;

internal interface IErrorLogger : ILogBase
{
    void LogFileNotFound(object instance, string message, FileNotFoundException exception, IImageInfo info);

    void LogError(object instance, string message, Exception exception, IImageInfo info);

    void LogIOError(object instance, string message, IOException exception, IImageInfo info);

    void LogException(object instance, Exception exception);

    void LogWarning(object instance, string message, Exception exception, IImageInfo info);

    void LogEntry(object instance, IImageInfo info);

    /// <summary>
    /// Both XML variants take the document and a source string, and LogXmlError adds the exception
    /// as well.
    /// </summary>
    void LogXmlError(object instance, XmlDocument document, string source, Exception exception);

    void LogXml(object instance, XmlDocument document, string source);

    void LogMessage(object instance, string message);

    void LogObject(object instance);

    void LogInfo(object instance, string message);
}
