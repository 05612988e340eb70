/*
 * Thin pass-throughs: both factory overloads wrap the given stream in a DeflateStreamWrapper2,
 * differing only in the leaveOpen flag, and the two byte helpers forward their arguments unchanged
 * to ByteCodec.
 */
using System.IO;
using System.IO.Compression;

internal static class CompressionHelpers
{
    public static VirtualStream CreateCompressionStream(Stream stream, CompressionMode mode, bool leaveOpen)
    {
        return new DeflateStreamWrapper2(stream, mode, leaveOpen);
    }

    public static VirtualStream CreateCompressionStream(Stream stream, CompressionMode mode)
    {
        return new DeflateStreamWrapper2(stream, mode);
    }

    public static byte[] SliceBytes(byte[] buffer, int offset, int count)
    {
        return ByteCodec.Slice(buffer, offset, count);
    }

    public static byte[] TransformBytes(byte[] buffer, int offset, int count, int key)
    {
        return ByteCodec.Transform(buffer, offset, count, key);
    }
}
