/// <summary>
/// Value type holding integer X and Y coordinates plus one byte of flags.
/// </summary>
internal struct PointRecord {
    public int X;
    public int Y;
    public byte Flags;
}
