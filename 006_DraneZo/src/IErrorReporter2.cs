/// <summary>
/// Extends IErrorSink with reporting calls that all take the sender first. The calls differ by
/// severity and context: file-not-found, I/O and general errors, warnings, info tied to a text
/// source, errors and notices tied to a System.Xml.XmlDocument, plain messages, bare events and
/// debug text.
/// </summary>
internal interface IErrorReporter2 : IErrorSink
{
    /// <summary>
    /// FileNotFoundException derives from IOException, so such an exception also fits
    /// ReportIOError; callers pick the overload that carries the detail they want.
    /// </summary>
    void ReportFileNotFound(object sender, string message, System.IO.FileNotFoundException exception, ITextSource source);
    void ReportError(object sender, string message, System.Exception exception, ITextSource source);
    void ReportIOError(object sender, string message, System.IO.IOException exception, ITextSource source);
    void ReportException(object sender, System.Exception exception);
    void ReportWarning(object sender, string message, System.Exception exception, ITextSource source);
    void ReportInfo(object sender, ITextSource source);
    void ReportDocumentError(object sender, System.Xml.XmlDocument document, string message, System.Exception exception);
    void ReportDocumentNotice(object sender, System.Xml.XmlDocument document, string message);
    void ReportMessage(object sender, string message);
    void ReportEvent(object sender);
    void ReportDebug(object sender, string message);
}
