/// <summary>
/// Maps an index under a given key to another integer.
/// </summary>
internal interface IIndexLookup
{
    int Lookup(int index, IIndexKey key);
}
