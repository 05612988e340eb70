/// <summary>
/// Holds four independent bytes, each read and written through its own getter and setter. No
/// combined value is built and nothing is validated, and each byte stays zero until it is set.
/// </summary>
internal sealed class ByteQuad
{
    private byte first;
    private byte second;
    private byte third;
    private byte fourth;

    public byte GetFirstByte()
    {
        return first;
    }

    public void SetFirstByte(byte value)
    {
        first = value;
    }

    public byte GetSecondByte()
    {
        return second;
    }

    public void SetSecondByte(byte value)
    {
        second = value;
    }

    public byte GetThirdByte()
    {
        return third;
    }

    public void SetThirdByte(byte value)
    {
        third = value;
    }

    public byte GetFourthByte()
    {
        return fourth;
    }

    public void SetFourthByte(byte value)
    {
        fourth = value;
    }
}
