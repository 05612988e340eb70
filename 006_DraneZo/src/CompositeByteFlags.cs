/// <summary>
/// Stores four independent bytes and derives flag values from the third one. When the third byte's
/// top bit is set, both flag checks return false and the high-bits value is zero. Otherwise bit 0
/// and bit 1 are tested, and the bits above them form the high value. ToString puts all seven
/// values into a pattern taken from the string table.
/// </summary>
internal sealed class CompositeByteFlags
{
    private byte firstByte;
    private byte secondByte;
    private byte thirdByte;
    private byte fourthByte;

    internal byte GetFirstByte()
    {
        return firstByte;
    }

    internal void SetFirstByte(byte value)
    {
        firstByte = value;
    }

    internal byte GetSecondByte()
    {
        return secondByte;
    }

    internal void SetSecondByte(byte value)
    {
        secondByte = value;
    }

    internal byte GetThirdByte()
    {
        return thirdByte;
    }

    internal void SetThirdByte(byte value)
    {
        thirdByte = value;
    }

    internal byte GetFourthByte()
    {
        return fourthByte;
    }

    internal void SetFourthByte(byte value)
    {
        fourthByte = value;
    }

    internal bool IsFlagTwoClear()
    {
        // A third byte of 128 or more overrides the bit test, so neither flag ever reports clear
        // in that range.
        if (GetThirdByte() >= 128)
        {
            return false;
        }
        return ((GetThirdByte() >> 1) & 1) == 0;
    }

    internal bool IsFlagOneClear()
    {
        if (GetThirdByte() >= 128)
        {
            return false;
        }
        return (GetThirdByte() & 1) == 0;
    }

    internal byte GetHighBits()
    {
        if (GetThirdByte() >= 128)
        {
            return 0;
        }
        // Shifting drops the two flag bits, so the result is 0 to 31. For example, 45 (binary
        // 101101) gives 11, with flag one set and flag two clear.
        return (byte)(GetThirdByte() >> 2);
    }

    public override string ToString()
    {
        return string.Format(StringTable2.GetString2(2121211109),
            GetFirstByte(),
            GetSecondByte(),
            GetThirdByte(),
            IsFlagTwoClear(),
            IsFlagOneClear(),
            GetHighBits(),
            GetFourthByte());
    }
}
