/// <summary>
/// Names four sample formats, unsigned and signed 8-bit and 16-bit, numbered zero to three.
/// </summary>
internal enum ByteFormat
{
    UBYTE = 0,

    SBYTE = 1,

    UINT16 = 2,

    SINT16 = 3
}
