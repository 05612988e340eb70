/// <summary>
/// Mutable integer point with X, Y and Z fields.
/// </summary>
internal sealed class Point3D
{
    internal int X;
    internal int Y;
    internal int Z;
}
