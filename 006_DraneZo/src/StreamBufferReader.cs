/*
 * Reads the remainder of a stream into a byte array, presizing the buffer to the remaining length
 * on seekable streams and passing -1 otherwise. The token governs the copy.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class StreamBufferReader : HttpContent2
{
    private static byte[] ReadAllBytes(Stream stream, CancellationToken cancellationToken)
    {
        ArgumentGuard.ThrowIfNull(stream, StringDecoder2.GetString(1580725538));
        using (MemoryStream buffer = StreamFactory.CreateStream(stream.CanSeek ? stream.Length - stream.Position : -1L))
        {
            DataHelpers.CopyStream(stream, buffer, cancellationToken);
            return StreamFactory.ToByteArray(buffer);
        }
    }
}
