/*
 * Abstract source providing a Stream, an int length and whether it can seek.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

internal abstract class StreamSourceBase
{
    [tuh(true)]
    public abstract System.IO.Stream GetStream();

    public abstract int GetLength();

    public abstract bool IsSeekable();
}
