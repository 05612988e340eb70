/// <summary>
/// Declares an archive of ArchiveEntry items that can be enumerated and disposed. It has a
/// compression level that can be read and set, entries added from a stream or from a byte array,
/// and output written to a stream.
/// </summary>
internal interface IArchive : System.Collections.Generic.IEnumerable<ArchiveEntry>, System.Collections.IEnumerable, System.IDisposable {
    CompressionLevel GetFormat();

    void SetFormat(CompressionLevel level);

    ArchiveEntry AddEntry(string name, string contentType, System.IO.Stream content);

    ArchiveEntry AddEntry(string name, string contentType, byte[] content);

    void Write(System.IO.Stream stream);
}
