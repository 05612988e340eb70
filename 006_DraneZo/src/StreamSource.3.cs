/*
 * Abstract source that opens a readable stream and reports its length and whether it can seek.
 */
using System.IO;

internal abstract class StreamSource
{
    [NoCopy(true)]
    public abstract System.IO.Stream OpenRead();
    public abstract int GetLength();
    public abstract bool CanSeek();
}
