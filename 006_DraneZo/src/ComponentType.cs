/// <summary>
/// Signed and unsigned 8-bit and 16-bit component kinds; UBYTE is the default.
/// </summary>
internal enum ComponentType : int
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}
