/// <summary>
/// Creates binary pairs from binary data.
/// </summary>
internal static class BlockFactory
{
    /// <summary>
    /// Creates a binary pair from binary data.
    /// </summary>
    /// <param name="imgbytes">An array of 8-bit unsigned integers. Must not be null.</param>
    /// <returns>The created binary pair.</returns>
    public static BinaryPair FromBytes(byte[] imgbytes)
    {
        // Null input throws here, before any pair is built.
        ArgumentGuard.ThrowIfNull(imgbytes, StringTable.GetTagName(-510280939));
        return new BinaryPair(imgbytes, new CodecInfo(), 0);
    }

    /// <summary>
    /// See <see cref="FromBytes(byte[])" />
    /// </summary>
    //ncrunch: no coverage start
    public static BinaryPair FromByte(byte value)
    {
        // A zero byte always follows the value, so FromByte(5) wraps {5, 0}.
        byte[] imgbytes = new byte[2] { value, 0 };
        return FromBytes(imgbytes);
    }
    //ncrunch: no coverage end

    /// <summary>
    /// See <see cref="FromBytes(byte[])" />
    /// </summary>
    //ncrunch: no coverage start
    public static BinaryPair CreateDefault()
    {
        // This yields a pair over the two bytes {3, 0}.
        return FromByte(3);
    }
    //ncrunch: no coverage end
}
