/// <summary>
/// Disposable contract for an enumerable set of named entries with comments, added from a stream or
/// a byte array and written to an output stream. A CompressionLevel is read through GetEntries and
/// set through SetOptions.
/// </summary>
internal interface IArchiveWriter : System.Collections.Generic.IEnumerable<IStringProperty>, System.Collections.IEnumerable, System.IDisposable
{
    CompressionLevel GetEntries();
    void SetOptions(CompressionLevel level);
    IStringProperty AddEntry(string name, string comment, System.IO.Stream content);
    IStringProperty AddEntry(string name, string comment, byte[] content);
    void Write(System.IO.Stream stream);
}
