/// <summary>
/// Four integer scalar kinds: unsigned and signed bytes, and unsigned and signed 16-bit values.
/// </summary>
internal enum ScalarType
    {
        UBYTE,
        SBYTE,
        UINT16,
        SINT16
    }
