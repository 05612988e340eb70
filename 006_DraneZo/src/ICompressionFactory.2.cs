/// <summary>
/// Declares factory methods for archives and compression streams. An archive is created either
/// empty or over a stream. Deflate, inflate, gzip and inflater wrappers are built over a stream
/// with a CompressionMode.
/// </summary>
internal interface ICompressionFactory {
    IArchive CreateArchive();

    IArchive CreateArchive(System.IO.Stream stream);

    DeflateStreamHandle CreateDeflateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);

    /// <summary>
    /// Only CreateStream has an overload without leaveOpen, and the other stream factories always
    /// take that flag.
    /// </summary>
    InflateStreamHandle CreateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);

    InflateStreamHandle CreateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);

    GzipStreamWrapper CreateGzipStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);

    Inflater CreateInflater(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
