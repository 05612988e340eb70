/// <summary>
/// Applies an operation and reports its long length and a PdfElement configuration.
/// </summary>
internal interface IStreamOperation {
    void Apply();
    long Length();
    PdfElement Configuration();
}
