/// <summary>
/// Byte-sized tags for typed numeric element kinds: signed, unsigned, floating point and big
/// integer.
/// </summary>
internal enum NumericType : byte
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
    BigUint64 = 10
}
