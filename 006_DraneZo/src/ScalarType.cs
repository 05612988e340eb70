/// <summary>
/// Four scalar types for unsigned and signed 8-bit and 16-bit integers, numbered 0 to 3.
/// </summary>
internal enum ScalarType : int {
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}
