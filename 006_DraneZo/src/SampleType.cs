/// <summary>
/// Sample formats: unsigned and signed bytes, and unsigned and signed 16-bit integers.
/// </summary>
internal enum SampleType
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3
}
