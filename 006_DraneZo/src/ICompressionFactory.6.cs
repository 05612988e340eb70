/*
 * Declares factories that wrap a Stream for compression or decompression according to the
 * CompressionMode. Overloads with a leaveOpen flag let the caller keep the underlying stream open.
 */
using System.IO;
using System.IO.Compression;

internal interface ICompressionFactory
{
    IEntryCollection CreateBuffer();

    IEntryCollection CreateBuffer(Stream stream);

    gfe CreateCodec(Stream stream, CompressionMode mode, bool leaveOpen);

    mxv CreateStream(Stream stream, CompressionMode mode);

    mxv CreateStream(Stream stream, CompressionMode mode, bool leaveOpen);

    BufferedStreamBase CreateBufferedStream(Stream stream, CompressionMode mode, bool leaveOpen);
}
