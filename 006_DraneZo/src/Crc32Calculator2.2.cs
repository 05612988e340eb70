/// <summary>
/// Lightweight CRC32 implementation for string and byte array inputs.
/// </summary>
internal sealed class Crc32Calculator2
{
    /// <summary>
    /// Computes the next register state for the provided byte.
    /// </summary>
    private static uint UpdateRegister(byte bits, uint thisRegister)
    {
        // This is a table-driven step on a reflected register. The low byte of register XOR input
        // picks the table entry, and the register shifts right by 8.
        return Crc32Calculator2.crcTable[(thisRegister ^ bits) & 255U] ^ thisRegister >> 8;
    }

    /// <summary>
    /// Gets the current CRC value.
    /// </summary>
    public uint GetChecksum()
    {
        return this.register;
    }

    /// <summary>
    /// Sets the CRC register to an initial value.
    /// </summary>
    public void SetChecksum(uint seed)
    {
        // The seed is stored as is, not complemented.
        this.register = seed;
    }

    /// <summary>
    /// Updates the CRC with the low 16 bits of a value.
    /// </summary>
    public uint ComputeCodePoint(int data)
    {
        // Only the low 16 bits are used, so 0x1F600 is hashed as 0xF600.
        return this.UpdateWithChar((ushort)data);
    }

    /// <summary>
    /// Updates the CRC with a ushort value.
    /// </summary>
    public uint UpdateWithChar(ushort data)
    {
        byte b = (byte)(data & 255);
        byte bits = (byte)(data >> 8);
        // The high byte goes in first, then the low byte. The register keeps the uncomplemented
        // value so further updates continue; only the returned value is complemented.
        this.register = Crc32Calculator2.UpdateRegister(bits, this.register);
        this.register = Crc32Calculator2.UpdateRegister(b, this.register);
        return ~this.register;
    }

    /// <summary>
    /// Computes a CRC hash for the specified string.
    /// </summary>
    public static uint ComputeStringCrc(string s)
    {
        uint num = uint.MaxValue;
        int num2 = s.Length;
        // Characters are processed from last to first, each as high byte then low byte. An empty
        // string gives 0.
        while (num2 > 0)
        {
            num2--;
            num = Crc32Calculator2.UpdateRegister((byte)((s[num2] & 65280) >> 8), num);
            num = Crc32Calculator2.UpdateRegister((byte)(s[num2] & 255), num);
        }
        return ~num;
    }

    /// <summary>
    /// Computes a CRC hash for the specified byte array.
    /// </summary>
    public static uint ComputeBytesCrc(byte[] bytes)
    {
        uint num = uint.MaxValue;
        int i = bytes.Length;
        // Bytes are fed from last to first, so the result matches a forward CRC only over the
        // reversed array. An empty array gives 0.
        while (i > 0)
        {
            i--;
            num = Crc32Calculator2.UpdateRegister(bytes[i], num);
        }
        return ~num;
    }

    private uint register;

    private static uint[] crcTable = Crc323.Table;
}
