/// <summary>
/// Mutable record pairing a start index and a length with a weight and a lookup key.
/// </summary>
internal sealed class RangeRecord
{
    public int StartIndex;
    public double Weight;
    public LookupKey Kind;
    public int Length;
    public RangeRecord(int startIndex, double weight, LookupKey kind, int length) { StartIndex = startIndex; Weight = weight; Kind = kind; Length = length; }
}
