/// <summary>
/// No member has an explicit value, so UBYTE is 0 and the default. Per the member docs, the byte
/// types take 1 byte per sample and the 16-bit types take 2, so a 100-sample UINT16 row is 200
/// bytes.
/// </summary>
internal enum PixelDataType
{
    /// <summary>
    /// unsigned byte
    /// </summary>
    UBYTE,

    /// <summary>
    /// signed byte
    /// </summary>
    SBYTE,

    /// <summary>
    /// unsigned 16-bit number
    /// </summary>
    UINT16,

    /// <summary>
    /// signed 16-bit number
    /// </summary>
    SINT16,
}
