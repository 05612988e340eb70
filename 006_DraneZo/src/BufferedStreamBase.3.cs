/// <summary>
/// Abstract stream subclass whose one added member is a buffer-size setter for derived streams to
/// implement.
/// </summary>
internal abstract class BufferedStreamBase : System.IO.Stream
{
    public abstract void SetBufferSize(int size);
}
