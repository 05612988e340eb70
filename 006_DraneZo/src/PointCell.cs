/// <summary>
/// Mutable value type holding integer X and Y coordinates plus a byte of flags.
/// </summary>
internal struct PointCell
{
    public int X;

    public int Y;

    public byte Flags;
}
