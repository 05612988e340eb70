/// <summary>
/// Lists four channel sample encodings: unsigned and signed bytes, or unsigned and signed 16-bit
/// integers.
/// </summary>
internal enum ChannelDataType
{
    UBYTE,
    SBYTE,
    UINT16,
    SINT16
}
