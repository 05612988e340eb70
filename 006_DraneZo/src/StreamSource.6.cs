/*
 * Abstract stream origin whose subclasses open a stream and report its length and whether it can
 * seek.
 */
using System.IO;

internal abstract class StreamSource {
[HostOnly(true)]
public abstract Stream OpenStream();
public abstract int GetLength();
public abstract bool IsSeekable();
}
