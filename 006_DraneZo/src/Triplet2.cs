/// <summary>
/// Holds three shorts. FromArray reads the index-th group of three from a flat array as first,
/// second and third, so index 2 takes elements 6, 7 and 8.
/// </summary>
internal struct Triplet2
{
    public readonly short second;

    public readonly short first;

    public readonly short third;

    public Triplet2(short firstValue, short secondValue, short thirdValue)
    {
        first = firstValue;
        second = secondValue;
        third = thirdValue;
    }

    public static Triplet2 FromArray(short[] values, int index)
    {
        int start = index * 3;
        return new Triplet2(values[start], values[start + 1], values[start + 2]);
    }
}
