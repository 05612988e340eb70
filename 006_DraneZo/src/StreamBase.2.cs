/*
 * Stream base class that adds an abstract SetLength overload taking an int.
 */
using System.IO;

internal abstract class StreamBase : Stream
{
    public abstract void SetLength(int p0);
}
