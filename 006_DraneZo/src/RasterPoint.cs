/// <summary>
/// Mutable value type holding integer X and Y coordinates and a byte of flags.
/// </summary>
internal struct RasterPoint {
public int X;
public int Y;
public byte Flags;
}
