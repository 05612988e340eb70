internal sealed class StreamHelper
{
    public StreamHelper()
    {
    }

    /// <summary>
    /// Copies in 4096-byte chunks until Read returns 0. Neither stream is closed.
    /// </summary>
    public static void CopyStream(System.IO.Stream source, System.IO.Stream destination)
    {
        if (source == null)
        {
            throw new System.ArgumentNullException(StringTable2.fmp(1901582652));
        }
        if (destination == null)
        {
            throw new System.ArgumentNullException(StringTable2.fmp(1901582633));
        }
        byte[] buffer = new byte[4096];
        while (true)
        {
            int read = source.Read(buffer, 0, buffer.Length);
            if (read > 0)
            {
                destination.Write(buffer, 0, read);
                continue;
            }
            break;
        }
    }

    /// <summary>
    /// If Length reports 0 or the stream cannot seek (not known), it reads to end through a MemoryStream. In that case close
    /// is ignored. Otherwise Read is called until Length bytes arrive or it returns 0.
    /// </summary>
    internal static byte[] ReadStreamBytes(System.IO.Stream stream, bool close)
    {
        int length = stream.CanSeek ? (int)stream.Length : 0;
        byte[] buffer = null;
        if (length == 0)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0L;
            }
            buffer = new byte[4096];
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            while (true)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read > 0)
                {
                    memoryStream.Write(buffer, 0, read);
                    continue;
                }
                break;
            }
            return memoryStream.ToArray();
        }
        buffer = new byte[length];
        if (stream.CanSeek)
        {
            stream.Position = 0L;
        }
        // Read is repeated, since one call may return fewer bytes than the stream's Length.
        ReadFully(stream, buffer, length);
        if (close)
        {
            stream.Close();
        }
        return buffer;
    }

    /// <summary>
    /// Reads the whole file, calling Read until the buffer is filled. The file stays shareable for other readers.
    /// </summary>
    internal static byte[] ReadFileBytes(string path)
    {
        byte[] buffer = null;
        System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
        try
        {
            buffer = new byte[(int)fileStream.Length];
            ReadFully(fileStream, buffer, buffer.Length);
            return buffer;
        }
        finally
        {
            ((System.IDisposable)fileStream).Dispose();
        }
    }

    private static void ReadFully(System.IO.Stream stream, byte[] buffer, int count)
    {
        int offset = 0;
        while (offset < count)
        {
            int read = stream.Read(buffer, offset, count - offset);
            if (read <= 0)
            {
                break;
            }
            offset += read;
        }
    }
}
