/// <summary>
/// Abstract hjd subclass exposing a read-only input source, a position and a total size.
/// </summary>
internal abstract class StreamSegment : hjd
{
    public abstract IStreamSource Input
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
