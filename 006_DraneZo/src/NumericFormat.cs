/// <summary>
/// Byte-sized codes 0 to 10 naming integer and floating-point element formats.
/// </summary>
internal enum NumericFormat : byte
{
    Int8 = 0,
    Int16 = 1,
    Int32 = 2,
    BigInt64 = 3,
    Float32 = 4,
    Float64 = 5,
    Uint8 = 6,
    Uint8C = 7,
    Uint16 = 8,
    Uint32 = 9,
    BigUint64 = 10,
}
