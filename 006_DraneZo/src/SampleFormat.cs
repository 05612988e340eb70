/// <summary>
/// Sample types as int codes: unsigned and signed bytes, then unsigned and signed 16-bit values.
/// </summary>
internal enum SampleFormat : int {
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}
