/*
 * Error reporting contract extending IErrorHandler, with a separate method for each failure case.
 * Every method takes a position provider object first, and several add a path, the caught
 * exception and an IColorSpaceInfo.
 */
using System;
using System.Xml;

internal interface ILogErrorHandler : IErrorHandler
{
    /// <summary>
    /// Typed for FileNotFoundException, while WriteShortRects takes IOException and
    /// WriteFieldTemplates takes any Exception.
    /// </summary>
    void HandleFileNotFound(object positionProvider, string path, System.IO.FileNotFoundException ex, IColorSpaceInfo info);

    void WriteFieldTemplates(object positionProvider, string path, Exception ex, IColorSpaceInfo info);

    void WriteShortRects(object positionProvider, string path, System.IO.IOException ex, IColorSpaceInfo info);

    void HandleException(object positionProvider, Exception ex);

    void HandleParseError(object positionProvider, string path, Exception ex, IColorSpaceInfo info);

    void HandleInvalidArgument(object positionProvider, IColorSpaceInfo info);

    /// <summary>
    /// Pairs an XmlDocument with its path and an exception; ReadFieldTemplates below takes the same
    /// document and path without one.
    /// </summary>
    void StripCrlf(object positionProvider, XmlDocument document, string path, Exception ex);

    void ReadFieldTemplates(object positionProvider, XmlDocument document, string path);

    void OnListChanged(object positionProvider, string absolutePath);

    void OnCollectionChanged(object positionProvider);

    void HandleInitialize(object positionProvider, string originalPath);
}
