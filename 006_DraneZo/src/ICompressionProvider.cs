/// <summary>
/// Factory for compression objects that wrap a System.IO.Stream: codecs, readers, writers, streams
/// and filters. Most overloads take a CompressionMode, which selects compressing or decompressing.
/// Some overloads also take a leaveOpen flag, and the stream-only CreateCodec takes no mode at all.
/// </summary>
internal interface ICompressionProvider
{
    IArchive CreateCodec();
    IArchive CreateCodec(System.IO.Stream stream);
    mrn CreateReader(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    dma CreateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    dma CreateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    aasa CreateWriter(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    StreamWithPosition CreateFilter(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
