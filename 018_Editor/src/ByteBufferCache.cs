/*
 * Holds a single static byte buffer and a static lock object, both shared by all instances.
 */
using System.IO.Compression;

internal sealed class ByteBufferCache : ReflectiveCodecBase<ByteBufferCache>
{
    public ByteBufferCache() { }

    static readonly object syncRoot = new object();
    private static byte[] buffer;
}
