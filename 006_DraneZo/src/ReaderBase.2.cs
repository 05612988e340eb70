/*
 * Abstract Event-derived reader exposing a read-only input holder, a current position and a total
 * size as int properties.
 */
using DraneZo;


#pragma warning disable 1591

internal abstract class ReaderBase : Event
{
    public abstract ITextStreamHolder Input
    {
        get;
    }

    public abstract int Position
    {
        get;
    }

    public abstract int TotalSize
    {
        get;
    }
}
#pragma warning restore 1591
