/*
 * Copies a seekable stream from its start into a new MemoryStream rewound to position 0.
 */
using System.IO;

internal sealed class StreamUtil
{
    internal static Stream CopyStream(Stream source, bool restorePosition)
    {
        long position = source.Position;
        source.Position = 0L;
        Stream copy = new MemoryStream();
        byte[] buffer = new byte[4096];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            copy.Write(buffer, 0, read);
        }
        // Without restorePosition, the source is left at its end.
        if (restorePosition)
        {
            source.Position = position;
        }
        copy.Position = 0L;
        return copy;
    }
}
