/// <summary>
/// Sample types for image data: unsigned and signed bytes and 16-bit integers, numbered 0 to 3.
/// </summary>
internal enum ImageDataType
{
    UBYTE = 0,

    SBYTE = 1,

    UINT16 = 2,

    SINT16 = 3
}
