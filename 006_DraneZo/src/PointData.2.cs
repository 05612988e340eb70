/// <summary>
/// Integer point with a byte of flags; as a struct, it is copied on every assignment.
/// </summary>
internal struct PointData
{
    public int X;
    public int Y;
    public byte Flags;
}
