/*
 * Abstract stream source that opens a stream and reports its length and whether it can be read.
 */
using System.IO;

abstract class StreamProvider
{
    [mfw(true)]
    public abstract Stream OpenStream();

    public abstract int GetLength();

    public abstract bool CanRead();
}
