/// <summary>
/// Byte-backed tags for signed, unsigned, floating and 64-bit big-integer element types.
/// </summary>
internal enum DataType : byte
{
    Int8,
    Int16,
    Int32,
    BigInt64,
    Float32,
    Float64,
    Uint8,
    Uint8C,
    Uint16,
    Uint32,
    BigUint64
}
