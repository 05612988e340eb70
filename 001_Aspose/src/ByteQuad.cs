/// <summary>
/// Mutable holder for four bytes that the constructor sets together and that can then be read or
/// written one at a time.
/// </summary>
internal sealed class ByteQuad
{
    public byte FirstByte;
    public byte SecondByte;
    public byte ThirdByte;
    public byte FourthByte;
    public ByteQuad(byte first, byte second, byte third, byte fourth)
    {
        this.FirstByte = first;
        this.SecondByte = second;
        this.ThirdByte = third;
        this.FourthByte = fourth;
    }
}
