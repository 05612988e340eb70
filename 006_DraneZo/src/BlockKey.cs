/// <summary>
/// Pairs an integer array with a separately stored 64-bit hash value.
/// </summary>
internal struct BlockKey
{
    public int[] Values;

    public long Hash;
}
