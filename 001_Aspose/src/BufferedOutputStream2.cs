/*
 * Wraps a stream in a BufferedStream, sized by default from StreamUtil, before handing it to
 * StreamWrapper4.
 */
using System.IO;

internal sealed class BufferedOutputStream2 : StreamWrapper4
{
    internal BufferedOutputStream2(Stream stream)
        : this(stream, StreamUtil.GetDefaultBufferSize())
    {
    }

    internal BufferedOutputStream2(Stream stream, int bufferSize)
        : base(new BufferedStream(stream, bufferSize))
    {
    }
}
