/// <summary>
/// Three short indices. ReadFace reads face number index from a flat array, for example index 2
/// reads elements 6, 7 and 8.
/// </summary>
internal struct Triangle
{
    public readonly short B;
    public readonly short A;
    public readonly short C;

    public Triangle(short a, short b, short c)
    {
        A = a;
        B = b;
        C = c;
    }

    public static Triangle ReadFace(short[] indices, int index)
    {
        var n3 = index * 3;
        return new Triangle(indices[n3], indices[n3 + 1], indices[n3 + 2]);
    }
}
