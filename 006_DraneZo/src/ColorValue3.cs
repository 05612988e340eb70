/// <summary>
/// Plain value type holding a short length, a signed-byte depth and a validity flag.
/// </summary>
internal struct ColorValue3
{
    public short Length;

    public sbyte Depth;

    public bool IsValid;
}
