/// <summary>
/// Holds a mutable integer X and Y position together with one byte of flags.
/// </summary>
internal struct Coordinate
{
    public int X;
    public int Y;
    public byte Flags;
}
