/// <summary>
/// Swaps the two bytes of a ushort when converting in, so 0x1234 is stored as 0x3412, and returns
/// the stored value unchanged when converting out.
/// </summary>
internal struct BigEndianUInt16
{
    private ushort value;

    public static implicit operator BigEndianUInt16(ushort data)
    {
        return new BigEndianUInt16 { value = (ushort)(((data & 0xFF) << 8) | (data >> 8)) };
    }

    public static implicit operator ushort(BigEndianUInt16 data)
    {
        return data.value;
    }
}
