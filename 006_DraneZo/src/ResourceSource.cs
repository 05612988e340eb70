/*
 * An abstract resource that opens a stream and reports its length and whether it is compressed.
 */
using System.IO;

internal abstract class ResourceSource
{ [ThreadSafe(true)]
    public abstract Stream OpenStream();

    public abstract int GetLength();

    public abstract bool IsCompressed();
}
