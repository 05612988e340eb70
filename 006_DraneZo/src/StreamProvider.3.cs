/// <summary>
/// Abstract source that opens a stream, reports an int position, and says whether it is available.
/// </summary>
internal abstract class StreamProvider
{
    [azb(true)]
    public abstract global::System.IO.Stream OpenStream();

    public abstract int GetPosition();

    public abstract bool IsAvailable();
}
