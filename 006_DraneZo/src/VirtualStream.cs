/*
 * Abstract Stream whose subclasses must implement SetLengthValue, taking an int length, alongside
 * Stream's own long-based SetLength.
 */
using System.IO;

internal abstract class VirtualStream : Stream
{
    public abstract void SetLengthValue(int length);
}
