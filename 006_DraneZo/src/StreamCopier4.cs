using System.IO;

internal static class StreamCopier4
{
    /// <summary>
    /// Copies all bytes from the source stream to the destination stream.
    /// </summary>
    /// <param name="source">The stream to read from</param>
    /// <param name="destination">The stream to write to</param>
    public static void Copy(Stream source, Stream destination)
    {
        if (source.CanSeek)
        {
            source.Flush();
            source.Position = 0;
        }

        // An 81920-byte buffer is used; the read loop ends only when Read returns 0, so short
        // reads are handled.
        var buffer = new byte[81920];
        int bytes;

        while ((bytes = source.Read(buffer, 0, buffer.Length)) != 0)
        {
            destination.Write(buffer, 0, bytes);
        }
    }

    /// <summary>
    /// Copies all bytes from the source stream to the destination stream
    /// using the specified buffer size.
    /// </summary>
    /// <param name="source">The stream to read from</param>
    /// <param name="destination">The stream to write to</param>
    /// <param name="bufferSize">The size of the buffer to fill</param>
    public static void Copy(Stream source, Stream destination, int bufferSize)
    {
        if (source.CanSeek)
        {
            source.Flush();
            source.Position = 0;
        }

        // A zero or negative bufferSize fails here or makes the loop useless, so callers must pass
        // a positive size.
        var buffer = new byte[bufferSize];
        int bytes;

        while ((bytes = source.Read(buffer, 0, buffer.Length)) != 0)
        {
            destination.Write(buffer, 0, bytes);
        }
    }
}
