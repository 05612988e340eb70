/*
 * Factory for archive writers and for Brotli, gzip, deflate and zlib wrappers over a given stream;
 * CompressionMode picks compressing or decompressing, and leaveOpen, as in System.IO.Compression,
 * decides whether disposing the wrapper closes the inner stream.
 */
using System.IO;
using System.IO.Compression;

internal interface ICompressionFactory
{
    IArchiveWriter CreateArchiveWriter();
    IArchiveWriter CreateArchiveWriter(Stream stream);
    ylf CreateBrotliStream(Stream stream, CompressionMode mode, bool leaveOpen);
    giu CreateGzipStream(Stream stream, CompressionMode mode);
    giu CreateGzipStream(Stream stream, CompressionMode mode, bool leaveOpen);
    xha CreateDeflateStream(Stream stream, CompressionMode mode, bool leaveOpen);
    BufferedStreamBase CreateZlibStream(Stream stream, CompressionMode mode, bool leaveOpen);
}
