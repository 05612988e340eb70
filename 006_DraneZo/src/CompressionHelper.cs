/*
 * Runs byte arrays or streams through a compressing or decompressing stream that the resource
 * provider builds for the chosen mode. The byte-array overloads wrap their input in a MemoryStream
 * and delegate to the stream overloads. Every path ends in CreateStream, which picks the
 * provider's stream by mode and throws for any mode other than Deflate or GZip.
 */
using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Compresses and decompresses data through the streams of a resource provider.
/// </summary>
internal static class CompressionHelper
{
    public static byte[] Decompress(ResourceProvider3 provider, byte[] data, int capacity, CipherMode2 mode)
    {
        using (var input = new MemoryStream(data))
        {
            return Decompress(provider, input, capacity, mode);
        }
    }

    /// <summary>
    /// A capacity of 0 sizes the output buffer from source.Length, so the source must then report
    /// its length. For a 4096-byte source the buffer starts at 4096 bytes and still grows when the
    /// decompressed data is larger.
    /// </summary>
    public static byte[] Decompress(ResourceProvider3 provider, Stream source, int capacity, CipherMode2 mode)
    {
        if (capacity == 0)
        {
            capacity = (int)source.Length;
        }
        var output = new MemoryStream(capacity);
        using (Stream stream = CreateStream(provider, mode, source, CompressionMode.Decompress))
        {
            DataHelpers.CopyStream(stream, output);
        }
        return output.ToArray();
    }

    public static byte[] Compress(ResourceProvider3 provider, byte[] data, CipherMode2 mode)
    {
        using (var input = new MemoryStream(data))
        {
            return Compress(provider, input, mode);
        }
    }

    public static byte[] Compress(ResourceProvider3 provider, Stream source, CipherMode2 mode)
    {
        using (var output = new MemoryStream())
        {
            Compress(provider, source, output, mode);
            return output.ToArray();
        }
    }

    /// <summary>
    /// Returns the bytes added to destination, measured from its position: a destination at
    /// position 100 that ends at 160 gives 60. The position is read only after the wrapping stream
    /// is disposed, so anything that stream writes on disposal is counted.
    /// </summary>
    public static int Compress(ResourceProvider3 provider, Stream source, Stream destination, CipherMode2 mode)
    {
        int start = (int)destination.Position;
        using (Stream stream = CreateStream(provider, mode, destination, CompressionMode.Compress))
        {
            DataHelpers.CopyStream(source, stream);
        }
        return (int)destination.Position - start;
    }

    public static int Compress(ResourceProvider3 provider, byte[] data, int offset, int count, Stream destination, CipherMode2 mode)
    {
        int start = (int)destination.Position;
        using (Stream stream = CreateStream(provider, mode, destination, CompressionMode.Compress))
        {
            stream.Write(data, offset, count);
        }
        return (int)destination.Position - start;
    }

    private static Stream CreateStream(ResourceProvider3 provider, CipherMode2 mode, Stream stream, CompressionMode compressionMode)
    {
        if (mode == CipherMode2.Deflate)
        {
            CompressedStream compressed = provider.__ne995fcb712cddae6a1956be9(stream, compressionMode, true);
            return compressed;
        }
        if (mode == CipherMode2.GZip)
        {
            return provider.__nf785690e6eab5b8ea9c329eb(stream, compressionMode, true);
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1580464653));
    }
}
