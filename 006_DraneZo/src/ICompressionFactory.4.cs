/*
 * Factory for encoders, and for deflate, zlib, buffered and managed streams wrapped around a
 * caller's stream in a given CompressionMode, most with a leaveOpen choice.
 */
using System.IO;
using System.IO.Compression;

internal interface ICompressionFactory
{
    IEmbeddedFiles CreateEncoder();

    IEmbeddedFiles CreateEncoder(Stream stream);

    DeflateStreamBase CreateDeflateStream(Stream stream, CompressionMode mode, bool leaveOpen);

    ZlibStreamBase CreateZlibStream(Stream stream, CompressionMode mode);

    ZlibStreamBase CreateZlibStream(Stream stream, CompressionMode mode, bool leaveOpen);

    BufferedCompressionStream CreateBufferedStream(Stream stream, CompressionMode mode, bool leaveOpen);

    ManagedStream CreateLeaveOpenStream(Stream stream, CompressionMode mode, bool leaveOpen);
}
