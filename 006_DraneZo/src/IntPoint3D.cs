/// <summary>
/// Mutable point with internal int X, Y and Z fields; as a class it is passed by reference.
/// </summary>
internal sealed class IntPoint3D
{
    internal int X;

    internal int Y;

    internal int Z;
}
