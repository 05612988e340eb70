/// <summary>
/// Three shorts, with a reader that takes the group at a given index from a flat array.
/// </summary>
internal struct Triplet
{
    public readonly short Second;

    public readonly short First;

    public readonly short Third;

    public Triplet(short a, short b, short c)
    {
        First = a;
        Second = b;
        Third = c;
    }

    public static Triplet FromArray(short[] a, int b)
    {
        // Group b starts at b * 3, so b = 2 reads a[6], a[7] and a[8].
        int i = b * 3;
        return new Triplet(a[i], a[i + 1], a[i + 2]);
    }
}
