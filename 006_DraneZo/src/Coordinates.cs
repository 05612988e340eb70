/// <summary>
/// Holds three read-only integer coordinates, assigned once in the constructor.
/// </summary>
internal struct Coordinates
{
    public readonly int X;

    public readonly int Y;

    public readonly int Z;

    public Coordinates(int x, int y, int z)
        : this()
    {
        Z = z;
        X = x;
        Y = y;
    }
}
