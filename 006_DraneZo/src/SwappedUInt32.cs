/// <summary>
/// Reverses the byte order of a uint on the way in, so 0x11223344 is stored as 0x44332211.
/// Converting to uint returns that stored value, and converting to byte[] writes it most
/// significant byte first, giving 44 33 22 11.
/// </summary>
internal struct SwappedUInt32
{
    public static implicit operator SwappedUInt32(uint a)
    {
        SwappedUInt32 result = default(SwappedUInt32);
        result.value = ((a & 255U) << 24 | (a & 65280U) << 8 | (a & 16711680U) >> 8 | a >> 24);
        return result;
    }

    public static implicit operator uint(SwappedUInt32 a)
    {
        return a.value;
    }

    public static implicit operator byte[](SwappedUInt32 a)
    {
        byte[] array = new byte[4];
        ulong raw = (ulong)a.value;
        long bits = (long)raw;
        array[3] = (byte)bits;
        array[2] = (byte)(bits >> 8);
        array[1] = (byte)(bits >> 16);
        array[0] = (byte)(bits >> 24);
        return array;
    }

    private uint value;
}
