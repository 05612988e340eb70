/*
 * Declares factories for buffers and for compression stream wrappers; every wrapper method takes a
 * source Stream and a CompressionMode, and most also take a leaveOpen flag.
 */
using System.IO;
using System.IO.Compression;

internal interface ICompressionFactory
{
    IDocumentCollection CreateBuffer();
    IDocumentCollection CreateBuffer(Stream stream);
    tka CreateDeflater(Stream stream, CompressionMode mode, bool leaveOpen);
    mnt CreateCompressor(Stream stream, CompressionMode mode);
    mnt CreateCompressor(Stream stream, CompressionMode mode, bool leaveOpen);
    fyb CreateDecompressor(Stream stream, CompressionMode mode, bool leaveOpen);
}
