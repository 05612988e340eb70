/// <summary>
/// Builds a tag-4124 block of two data bytes: the value, then zero.
/// </summary>
internal sealed class SingleByteBlock : TaggedBlock
{
    internal SingleByteBlock(byte value)
    {
        this.SetTag(4124);
        this.SetSize((short)2);
        this.Data = new byte[2];
        this.Data[0] = value;
    }
}
