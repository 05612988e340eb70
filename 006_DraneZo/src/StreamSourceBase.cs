/// <summary>
/// Abstract stream source that reports its availability and a version number.
/// </summary>
internal abstract class StreamSourceBase
{
    [SkipPort(true)]
    public abstract System.IO.Stream OpenStream();

    public abstract int GetVersion();

    public abstract bool IsAvailable();
}
