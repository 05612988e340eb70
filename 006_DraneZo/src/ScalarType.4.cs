/// <summary>
/// Four scalar type codes numbered zero to three.
/// </summary>
internal enum ScalarType : int
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}
