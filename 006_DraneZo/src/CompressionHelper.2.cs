/*
 * Compresses and decompresses byte arrays or streams through a codec stream that CreateStream
 * picks from the method value. The byte-array overloads wrap their input in a MemoryStream and
 * hand it to the matching stream overload. Every path ends by copying data with StreamCopier.bepx,
 * either out of a decompressing codec or into a compressing one. The overloads that write into a
 * caller's target stream return how many bytes the compressed data added, measured from the
 * target's position.
 */
using System;
using System.IO;

internal static class CompressionHelper
{

    /// <summary>
    /// Decompresses the content.
    /// </summary>
    /// <param name="compressedContent">The compressed content.</param>
    /// <param name="size">The initial size of the output buffer, or 0 for the input length.</param>
    /// <param name="method">The compression method.</param>
    /// <returns>The decompressed content.</returns>
    public static byte[] Decompress(byte[] compressedContent, int size, CompressionMode2 method)
    {
        using (var stream = new MemoryStream(compressedContent))
        {
            var result = Decompress((Stream)stream, size, method);
            return result;
        }
    }
    public static byte[] Decompress(Stream compressedContent, int size, CompressionMode2 method)
    {
        // A size of 0 is replaced by the compressed length. Either way it is only the starting
        // capacity of the MemoryStream, which grows when the output is larger.
        if (size == 0)
        {
            size = (int)compressedContent.Length;
        }

        var bufOut = new MemoryStream(size);

        using (Stream inflater = CreateStream(method, compressedContent, CompressionMode3.Decompress))
        {
            StreamCopier.bepx(inflater, bufOut);
        }

        // ToArray copies just the bytes written, so the result length is the decompressed length,
        // whatever capacity size set.
        return bufOut.ToArray();
    }
    
    /// <summary>
    /// Compresses the content.
    /// </summary>
    /// <param name="content">The content.</param>
    /// <param name="method">The compression method.</param>
    /// <returns>The compressed content.</returns>
    public static byte[] Compress(byte[] content, CompressionMode2 method)
    {
        using (var stream = new MemoryStream(content))
        {
            var result = Compress((Stream)stream, method);
            return result;
        }
    }
    public static byte[] Compress(Stream content, CompressionMode2 method) 
    {
        using (var outStream = new MemoryStream()) 
        {
            Compress(content, outStream, method);
            
            var result = outStream.ToArray();
            
            return result;
        }
    }
    
    public static int Compress(Stream source, Stream target, CompressionMode2 method)
    {
        // The start position is taken before any write, so the return value counts only this
        // call's output. For example, a target at position 10 that ends at 42 gives 32.
        int dataInsertPosition = (int)target.Position;

        using (Stream compressedSreamInflater = CreateStream(method, target, CompressionMode3.Compress))
        {
            StreamCopier.bepx(source, compressedSreamInflater);
        }

        // The position is read after the using block has disposed the codec stream, so any bytes
        // the codec writes on disposal are counted.
        int resultInsertSize = (int)target.Position - dataInsertPosition;
        return resultInsertSize;
    }

    public static int Compress(byte[] buffer, int offset, int count, Stream target, CompressionMode2 method) 
    {
        int dataInsertPosition = (int)target.Position;

        using (Stream compressedStreamInflater = CreateStream(method, target, CompressionMode3.Compress)) 
        {
            compressedStreamInflater.Write(buffer, offset, count);
        }

        int resultInsertSize = (int)target.Position - dataInsertPosition;
        return resultInsertSize;
    }
    
    /// <summary>
    /// Creates the codec stream for the compression method.
    /// </summary>
    /// <param name="declaredCompressMethod">The compression method.</param>
    /// <param name="stream">The underlying stream.</param>
    /// <param name="mode">Compress or decompress.</param>
    /// <returns>The codec stream.</returns>
    private static Stream CreateStream(CompressionMode2 declaredCompressMethod, Stream stream, CompressionMode3 mode)
    {
        switch (declaredCompressMethod)
        {
            case CompressionMode2.Zip:
                {
                    return new WrappedStream(stream, mode, true);
                }
            case CompressionMode2.Gzip:
                {
                    return new GzipCodecStream(stream, mode, true);
                }
            default:
                {
                    // Any method other than Zip or Gzip throws InvalidOperationException, for both
                    // compressing and decompressing.
                    throw new InvalidOperationException(StringTable5.Lookup(-844997028));
                }
        }
    }
}
