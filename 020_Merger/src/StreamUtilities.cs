using System.IO;

internal static class StreamUtilities
{
    internal static void CopyStreamBuffered(Stream source, Stream target, int bufferSizeKb)
    {
        byte[] buffer = new byte[bufferSizeKb * 1024];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
        {
            target.Write(buffer, 0, read);
        }
    }

    internal static void CopyStream(Stream source, Stream target)
    {
        CopyStreamBuffered(source, target, 16);
    }

    internal static void ResetStreamPosition(Stream stream)
    {
        if (stream.CanSeek)
        {
            stream.Seek(0L, SeekOrigin.Begin);
        }
    }

    public static void WriteBytes(Stream stream, byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }

    public static void CopyAndReset(Stream source, Stream target)
    {
        try
        {
            ResetStreamPosition(source);
            CopyStream(source, target);
            ResetStreamPosition(target);
        }
        finally
        {
            source.Flush();
        }
    }

    public static Stream ToMemoryStream(Stream source)
    {
        MemoryStream result = new MemoryStream();
        CopyAndReset(source, result);
        return result;
    }
}
