using System;
using System.Buffers;
using System.IO;

internal static class StreamUtilities
{
    /// <summary>
    /// Always returns a new stream positioned at 0. The source stream is read from its start
    /// whenever it can seek.
    /// </summary>
    public static MemoryStream ToMemoryStream(Stream a)
    {
        if (a is MemoryStream a_)
        {
            // The capacity is set from the full length so the copy does not need to grow the
            // buffer.
            MemoryStream a_2 = new MemoryStream((int)a_.Length);
            a_.Seek(0L, SeekOrigin.Begin);
            a_.CopyTo(a_2, GetBufferSize(a));
            a_2.Seek(0L, SeekOrigin.Begin);
            
            return a_2;
        }

        byte[] b = ArrayPool<byte>.Shared.Rent(GetBufferSize(a));
        try
        {
            MemoryStream a_2 = new MemoryStream();
            // A stream that cannot seek is read from where it currently is.
            if (a.CanSeek) a.Seek(0L, SeekOrigin.Begin);
            int b_;
            while (0 < (b_ = a.Read(b, 0, b.Length))) a_2.Write(b, 0, b_);
            a_2.Seek(0L, SeekOrigin.Begin);
            
            return a_2;
        }
        finally
        {
            // The rented array may be larger than requested. It is returned even when a read
            // throws.
            ArrayPool<byte>.Shared.Return(b);
        }
    }

    public static byte[] ToByteArray(Stream a)
    {
        if (a is MemoryStream a_)
        {
            // This copies the full contents of a MemoryStream, whatever its current position.
            return a_.ToArray();
        }

        using MemoryStream a_2 = ToMemoryStream(a);

        return a_2.ToArray();
    }

    /// <summary>
    /// Chooses a buffer size by stream length, capped at that length. For example, 500 bytes gives
    /// 500, 200 KB gives 32768, and 50 MB gives 1048576.
    /// </summary>
    public static int GetBufferSize(Stream a)
    {
        if (!a.CanSeek) return 8192;

        long a_ = a.Length;
        // An empty stream gets 8192 rather than 0, so that CopyTo and Rent never receive a size of
        // zero.
        if (0 >= a_) return 8192;

        int b;
        if (16384 > a_)
        {
            b = 8192;
        }
        else if (1048576 > a_)
        {
            b = 32768;
        }
        else if (10485760L > a_)
        {
            b = 65536;
        }
        else
        {
            b = 1048576;
        }

        return (int)Math.Min(b, a_);
    }
}
