/// <summary>
/// Converts implicitly between a uint and its two 16-bit halves: 0x00012345 splits into High 1 and
/// Low 0x2345 and joins back unchanged.
/// </summary>
internal struct HighLowWord {
    public ushort High;
    public ushort Low;

    public static implicit operator uint(HighLowWord value) {
        return (uint)((value.High << 16) | value.Low);
    }

    public static implicit operator HighLowWord(uint value) {
        return new HighLowWord {
            Low = (ushort)value,
            High = (ushort)(value >> 16)
        };
    }
}
