/// <summary>
/// Abstract Stream subclass that adds one required member, WriteSingleByte, which takes its byte as
/// an int; concrete subclasses must also implement Stream's own abstract members.
/// </summary>
internal abstract class BufferedStreamBase : System.IO.Stream
{
    public abstract void WriteSingleByte(int p0);
}
