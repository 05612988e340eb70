/// <summary>
/// Mutable holder that pairs an object key and an object value with an int hash.
/// </summary>
internal sealed class BucketEntry
{
    public object Key;
    public object Value;
    public int Hash;
}
