/*
 * Creates package readers and wraps streams for compressing or decompressing with a
 * CompressionMode.
 */
using System.IO;
using System.IO.Compression;

internal interface ICompressionFactory
{
    IPackageReader Create();
    IPackageReader Create(Stream stream);
    /// <summary>
    /// Deflater and codec factories take leaveOpen; the inflater has overloads with and without it.
    /// </summary>
    DeflateStreamWrapper CreateDeflater(Stream stream, CompressionMode mode, bool leaveOpen);
    InflateStreamWrapper CreateInflater(Stream stream, CompressionMode mode);
    InflateStreamWrapper CreateInflater(Stream stream, CompressionMode mode, bool leaveOpen);
    BufferedStreamBase CreateCodec(Stream stream, CompressionMode mode, bool leaveOpen);
}
