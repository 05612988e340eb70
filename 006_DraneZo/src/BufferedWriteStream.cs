/// <summary>
/// Abstract Stream subclass that adds one abstract member, EmitByte, which takes an int rather than
/// a byte.
/// </summary>
internal abstract class BufferedWriteStream : System.IO.Stream
{
    public abstract void EmitByte(int value);
}
