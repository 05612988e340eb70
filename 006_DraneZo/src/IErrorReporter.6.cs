/*
 * Reporter extending IReporter with one method per kind of problem. Missing-file, I/O and general
 * exception reports carry a message and an IImageInfo, XML reports carry the XmlDocument, and
 * lighter calls pass only a message or just the sender.
 */
using System;
using System.Xml;

using DraneZo;

internal interface IErrorReporter : IReporter
{
    void ReportMissingFile(object sender, string message, System.IO.FileNotFoundException exception, IImageInfo image);

    void ReportError(object sender, string message, System.Exception exception, IImageInfo image);

    void ReportIoError(object sender, string message, System.IO.IOException exception, IImageInfo image);

    /// <summary>
    /// The only exception report that takes neither a message nor an image.
    /// </summary>
    void ReportException(object sender, System.Exception exception);

    void ReportFailure(object sender, string message, System.Exception exception, IImageInfo image);

    void ReportWarning(object sender, IImageInfo image);

    void ReportXmlError(object sender, XmlDocument document, string message, System.Exception exception);

    void ReportXml(object sender, XmlDocument document, string message);

    void ReportMessage(object sender, string message);

    void ReportStatus(object sender);

    void ReportInfo(object sender, string message);
}
