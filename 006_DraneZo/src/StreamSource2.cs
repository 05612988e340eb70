/// <summary>
/// Abstract stream source whose subclasses open streams and clone themselves. GetLength by default
/// opens a new stream to read its Length, while the cached length is only stored and read through
/// its own accessors.
/// </summary>
internal abstract class StreamSource2
{
    private long cachedLength;

    public abstract System.IO.Stream OpenStream();

    public abstract object Clone();

    public virtual long GetLength()
    {
        return OpenStream().Length;
    }

    public virtual bool SupportsRange()
    {
        return true;
    }

    public long GetCachedLength()
    {
        return cachedLength;
    }

    public void SetCachedLength(long length)
    {
        cachedLength = length;
    }
}
