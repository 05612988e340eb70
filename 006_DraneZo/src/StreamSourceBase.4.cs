/*
 * Abstract stream source with a stream marked NewInstance, an int length and a seekability flag.
 */
using System.IO;

internal abstract class StreamSourceBase
{
    [NewInstance(true)]
    public abstract Stream GetStream();
    public abstract int GetLength();
    public abstract bool GetIsSeekable();
}
