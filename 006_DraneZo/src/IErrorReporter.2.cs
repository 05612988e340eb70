/// <summary>
/// Reports I/O exceptions and numeric codes on behalf of a sender object.
/// </summary>
internal interface IErrorReporter : IAttributeSource {
    void ReportIOError(object sender, System.IO.IOException exception);
    void ReportCode(object sender, int code);
}
