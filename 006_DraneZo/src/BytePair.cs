/// <summary>
/// Holds two bytes as mutable public fields, set together by the constructor.
/// </summary>
internal struct BytePair
{
    public byte First;

    public byte Second;

    public BytePair(byte first, byte second)
    {
        First = first;
        Second = second;
    }
}
