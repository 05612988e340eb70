/// <summary>
/// Stores a 16-bit value with its two bytes swapped when assigned from ushort, and returns that
/// swapped form on conversion back; 0x1234 is kept as 0x3412.
/// </summary>
struct BigEndianUInt16
{
    ushort swappedValue;

    public static implicit operator BigEndianUInt16(ushort value)
    {
        BigEndianUInt16 result;
        result = default(BigEndianUInt16);
        result.swappedValue = (ushort)((value & 255) << 8 | value >> 8);
        return result;
    }

    public static implicit operator ushort(BigEndianUInt16 value)
    {
        return value.swappedValue;
    }
}
