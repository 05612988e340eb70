/// <summary>
/// Stores a uint with its bytes reversed on the way in.
/// </summary>
internal struct SwappedUInt32
{
    private uint stored;

    public static implicit operator SwappedUInt32(uint raw)
    {
        return new SwappedUInt32
        {
            stored = (raw & 255u) << 24 | (raw & 65280u) << 8 | (raw & 16711680u) >> 8 | raw >> 24
        };
    }

    /// <summary>
    /// Returns the stored, reversed value; it is not swapped back.
    /// </summary>
    public static implicit operator uint(SwappedUInt32 swapped)
    {
        return swapped.stored;
    }

    public static implicit operator byte[](SwappedUInt32 swapped)
    {
        byte[] bytes = new byte[4];
        long raw = swapped.stored;
        // Writes the stored value most significant byte first, so a raw 0x11223344 yields 44 33 22
        // 11.
        bytes[3] = (byte)raw;
        bytes[2] = (byte)(raw >> 8);
        bytes[1] = (byte)(raw >> 16);
        bytes[0] = (byte)(raw >> 24);
        return bytes;
    }
}
