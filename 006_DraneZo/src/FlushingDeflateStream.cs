using System.IO;
using System.IO.Compression;

/// <summary>
/// Deflate stream whose Reset passes through to the underlying stream, if that stream supports it;
/// no compressor state is reset.
/// </summary>
internal sealed class FlushingDeflateStream : DeflateStream, IResettable2
{
    public FlushingDeflateStream(Stream stream, CompressionMode mode)
        : base(stream, mode)
    {
    }

    public void Reset()
    {
        if (BaseStream is IResettable2)
        {
            ((IResettable2)BaseStream).Reset();
        }
    }
}
