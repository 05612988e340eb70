/*
 * Abstract source that opens a stream and reports its size and whether it can seek.
 */
using System.IO;

internal abstract class StreamSource
{
    [xbw(true)]
    public abstract Stream OpenStream();
    public abstract int GetSize();
    public abstract bool CanSeek();
}
