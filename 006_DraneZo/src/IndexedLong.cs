/// <summary>
/// Mutable struct that pairs a long with an int index array; copies share that array.
/// </summary>
internal struct IndexedLong
{
    public int[] indexes;
    public long value;
}
