using System.IO;

#pragma warning disable CS1591

/// <summary>
/// A simple static class which is suitable to hold internal utility methods.
/// </summary>
internal static class StreamCopyHelper
{
    public static void CopyStream(Stream input, Stream output, int bufferSize)
    {
        // Seekable inputs are rewound so the whole stream is copied regardless of the current
        // position; non-seekable inputs copy from where they are.
        if (input.CanSeek)
        {
            input.Flush();
            input.Position = 0;
        }

        // bufferSize must be positive; a zero-length buffer makes Read return 0 at once and
        // nothing is copied.
        byte[] buffer = new byte[bufferSize];
        int read;
        while ((read = input.Read(
                   buffer,
                   0,
                   buffer.Length)) != 0)
        {
            output.Write(
                buffer,
                0,
                read);
        }
    }
}
