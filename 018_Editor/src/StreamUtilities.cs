/*
 * Helpers for reading, copying, comparing, overwriting and validating streams, each working
 * directly on the given stream's position. ReadAllBytes, CopyStream and StreamsEqual can move to
 * the start first, and only StreamsEqual can restore positions afterwards. ShredStream overwrites
 * and then disposes, so the stream cannot be used after it.
 */
using System.IO;


internal static class StreamUtilities
{
    internal static byte[] ReadAllBytes(Stream stream, bool rewind)
    {
        if (stream == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069188147));
        }
        if (!stream.CanRead)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188134), StringResolver.GetString(-1069188100));
        }
        // With rewind false, reading starts at the current position and earlier bytes are left
        // out. With rewind true, a non-seekable stream is refused before anything is read.
        if (rewind)
        {
            if (!stream.CanSeek)
            {
                throw new System.ArgumentException(StringResolver.GetString(-1069188215), StringResolver.GetString(-1069188189));
            }
            stream.Seek(0L, SeekOrigin.Begin);
        }
        byte[] buffer = new byte[32768];
        using (MemoryStream output = new MemoryStream())
        {
            while (true)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                // Read returning 0 marks the end of the stream; until then, reading continues in
                // 32 KB chunks.
                if (read <= 0)
                {
                    return output.ToArray();
                }
                output.Write(buffer, 0, read);
            }
        }
    }
    /// <summary>
    /// No null or capability checks are made here. The destination is written from offset 0 and its
    /// length is not changed, so bytes beyond the copied length remain. At the end the destination
    /// is set back to 0, and the source only when rewind is true.
    /// </summary>
    internal static void CopyStream(Stream source, Stream destination, bool rewind)
    {
        if (rewind)
        {
            source.Position = 0L;
        }
        destination.Position = 0L;
        byte[] buffer = new byte[8192];
        int read = source.Read(buffer, 0, buffer.Length);
        while (read > 0)
        {
            destination.Write(buffer, 0, read);
            read = source.Read(buffer, 0, buffer.Length);
        }
        if (rewind)
        {
            source.Position = 0L;
        }
        destination.Position = 0L;
    }
    internal static bool StreamsEqual(Stream first, Stream second, bool restorePositions)
    {
        if (first == second)
        {
            return true;
        }
        if (first == null)
        {
            return false;
        }
        if (second == null)
        {
            return false;
        }
        // Lengths are compared before the read and seek checks, so streams of different length
        // return false without those checks being made.
        if (first.Length != second.Length)
        {
            return false;
        }
        if (!first.CanRead)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188168), StringResolver.GetString(-1069188270));
        }
        if (!second.CanRead)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188241), StringResolver.GetString(-1069188352));
        }
        if (!first.CanSeek)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188323), StringResolver.GetString(-1069188297));
        }
        if (!second.CanSeek)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188404), StringResolver.GetString(-1069188379));
        }
        long firstPosition = first.Position;
        long secondPosition = second.Position;
        first.Position = 0L;
        second.Position = 0L;
        byte[] firstBuffer = new byte[4096];
        byte[] secondBuffer = new byte[4096];
        bool equal = true;
        do
        {
            int firstRead = first.Read(firstBuffer, 0, 4096);
            int secondRead = second.Read(secondBuffer, 0, 4096);
            if (firstRead != secondRead)
            {
                equal = false;
                break;
            }
            if (firstRead == 0 && secondRead == 0)
            {
                equal = true;
                break;
            }
            // Buffers are compared eight bytes at a time. For a pair of 5000-byte streams, the
            // first pass compares 512 values over 4096 bytes, the second compares ceil(904 / 8) =
            // 113 values, and the third reads 0 from both and ends with true.
            int longCount = (int)System.Math.Ceiling((double)firstRead / 8.0);
            for (int i = 0; i < longCount; i++)
            {
                long firstValue = System.BitConverter.ToInt64(firstBuffer, i * 8);
                long secondValue = System.BitConverter.ToInt64(secondBuffer, i * 8);
                if (firstValue != secondValue)
                {
                    equal = false;
                    // This break leaves only the inner loop; the do-while then ends because equal
                    // is false.
                    break;
                }
            }
        }
        while (equal);
        // Without restore, both streams are left where reading stopped.
        if (restorePositions)
        {
            first.Position = firstPosition;
            second.Position = secondPosition;
        }
        return equal;
    }
    /// <summary>
    /// Writes from the current position to the end, choosing each byte by the parity of its
    /// absolute position: from position 3 in a 6-byte stream it writes 1, 0, 1. The write, the
    /// flush and the dispose each swallow their own exceptions, so disposal is still attempted
    /// after a failed write.
    /// </summary>
    internal static void ShredStream(Stream stream)
    {
        try
        {
            long position;
            for (position = stream.Position; position < stream.Length; position++)
            {
                stream.WriteByte(position % 2L == 0L ? (byte)0 : (byte)1);
            }
        }
        catch
        {
        }
        try
        {
            stream.Flush();
        }
        catch
        {
        }
        try
        {
            stream.Dispose();
        }
        catch
        {
        }
    }
    internal static void ValidateReadable(Stream stream, bool requireSeek)
    {
        if (stream == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069188366), StringResolver.GetString(-1069188465));
        }
        if (stream == Stream.Null)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188424), StringResolver.GetString(-1069188492));
        }
        if (stream.Length < 1L)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069188607), StringResolver.GetString(-1069188557));
        }
        // At least two unread bytes are required: with Length 10, Position 8 passes but Position 9
        // is rejected.
        if (stream.Position >= stream.Length - 1L)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069187640), StringResolver.GetString(-1069187700));
        }
        if (!stream.CanRead)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069187687), StringResolver.GetString(-1069187766));
        }
        if (requireSeek && !stream.CanSeek)
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069187769), StringResolver.GetString(-1069187728));
        }
    }
}
