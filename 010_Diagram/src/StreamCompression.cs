using System;
using System.IO;

/// <summary>
/// Helper for zlib and gzip stream compression.
/// </summary>
internal sealed class StreamCompression
{
    private StreamCompression()
    {
    }

    /// <summary>
    /// Decompresses a byte array into another array.
    /// </summary>
    /// <param name="data">Data to inflate</param>
    /// <param name="uncompressedSize">Expected size of the decompressed data, or 0</param>
    /// <param name="mode">The kind of compression used</param>
    /// <returns>The decompressed bytes</returns>
    public static byte[] Decompress(byte[] data, int uncompressedSize, aa mode)
    {
	    MemoryStream source = new MemoryStream(data);
	    try
	    {
		    return Decompress(source, uncompressedSize, mode);
	    }
	    finally
	    {
		    source.Dispose();
	    }
    }

    /// <summary>
    /// Decompresses a stream into an array.
    /// </summary>
    /// <param name="source">Data to inflate</param>
    /// <param name="uncompressedSize">Expected size of the decompressed data, or 0</param>
    /// <param name="mode">The kind of compression used</param>
    /// <returns>The decompressed bytes</returns>
    public static byte[] Decompress(Stream source, int uncompressedSize, aa mode)
    {
	    // With 0 the source length is only the initial capacity; the output still grows as needed.
	    if (uncompressedSize == 0)
	    {
		    uncompressedSize = (int)source.Length;
	    }
	    MemoryStream result = new MemoryStream(uncompressedSize);
	    // Disposing the wrapper finishes decompression before the result is read.
	    using (Stream stream = CreateStream(mode, source, CompressionMode4.Decompress))
	    {
		    DataConversionHelper.CopyStream(stream, result);
	    }

	    return result.ToArray();
    }

    /// <summary>
    /// Compresses a source byte array into a destination byte array.
    /// </summary>
    /// <param name="data">Data to deflate</param>
    /// <param name="mode">The kind of compression to use</param>
    /// <returns>The compressed byte array.</returns>
    public static byte[] Compress(byte[] data, aa mode)
    {
	    MemoryStream source = new MemoryStream(data);
        try
        {
            return Compress(source, mode);
        }
        finally
        {
            source.Dispose();
        }
    }

    /// <summary>
    /// Compresses a source stream into a destination byte array.
    /// </summary>
    /// <param name="source">Data to deflate</param>
    /// <param name="mode">The kind of compression to use</param>
    /// <returns>The compressed byte array.</returns>
    public static byte[] Compress(Stream source, aa mode)
    {
	    MemoryStream destination = new MemoryStream();
        try
        {
            CompressInto(source, destination, mode);
            return destination.ToArray();
        }
        finally
        {
            destination.Dispose();
        }
    }

    /// <summary>
    /// Compresses a source stream into the destination stream.
    /// </summary>
    /// <param name="source">Data to deflate</param>
    /// <param name="destination">Destination of compressed data</param>
    /// <param name="mode">The kind of compression to use</param>
    /// <returns>The number of bytes which were written to the destination.</returns>
    public static int CompressInto(Stream source, MemoryStream destination, aa mode)
    {
	    int start = (int) destination.Position;
	    // The wrapper must be disposed before measuring, so that final compressed bytes are
	    // flushed into the destination.
	    using (Stream stream = CreateStream(mode, destination, CompressionMode4.Compress))
	    {
		    DataConversionHelper.CopyStream(source, stream);
	    }

	    return (int) destination.Position - start;
    }

    /// <summary>
    /// Compresses a part of a byte array into the destination stream.
    /// </summary>
    /// <param name="data">Data to deflate</param>
    /// <param name="offset">Offset of the first byte to deflate</param>
    /// <param name="count">Number of bytes to deflate</param>
    /// <param name="destination">Destination of compressed data</param>
    /// <param name="mode">The kind of compression to use</param>
    /// <returns>The number of bytes which were written to the destination.</returns>
    public static int CompressInto(byte[] data, int offset, int count, Stream destination, aa mode)
    {
	    int start = (int) destination.Position;
	    using (Stream stream = CreateStream(mode, destination, CompressionMode4.Compress))
	    {
		    stream.Write(data, offset, count);
	    }

	    return (int) destination.Position - start;
    }

    /// <summary>
    /// Only Zlib and Gzip are supported; any other mode throws.
    /// </summary>
    private static Stream CreateStream(aa mode, Stream stream, CompressionMode4 direction)
    {
	    aa kind = mode;
	    switch (kind)
	    {
	    case aa.Zlib:
			return new EncodedStreamWrapper(stream, direction, true);
	    case aa.Gzip:
			return new SecureStream(stream, direction, true);
	    default:
		    throw new InvalidOperationException(StringTable.GetString2(-231307909));
	    }
    }
}
